/*
 * Builds Android support-library notification builders in layers for subclasses to finish and
 * post. Each PrepareNormalNotification overload calls the next-smaller one and adds one more
 * property, so every path runs through the three-argument version. The big-picture, big-text and
 * inbox helpers each build a style object, call the richest normal overload and attach the style.
 * That way they share the same title, ticker, time, large icon and tap intent handling. Nothing is
 * shown here: callers get a builder back and must call Build themselves.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Text;
using Android.Widget;
using LordaNix.Cry.Events;
using LordaNix.Dto.Sync;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Models;
using File = Mono.EvmeTia.Core.BL.Models.File;
using JavaSystem = Java.Lang.Runnable;
using SystemHandler = Android.OS.Handler;
using Com.Evmetia.Ims.Utilities;
using Com.Evmetia.Ims.Screens.Util;

namespace Com.Evmetia.Ims.Notifications
{
	abstract class BaseNotificationFactory
	{
		/// <summary>
		/// Context used for the builder and for resource lookups in subclasses; it is set once by
		/// the constructor.
		/// </summary>
		protected Context _context;

		protected BaseNotificationFactory(Context context)
		{
			this._context = context;
		}

		/// <summary>
		/// Base of every overload. Only lights are requested as defaults, so the builder itself
		/// adds no sound or vibration.
		/// </summary>
		protected NotificationCompat.Builder PrepareNormalNotification(string contentText, string contentTitle, int smallIconResId) 
		{
			return new NotificationCompat.Builder(this._context).SetContentTitle(contentTitle).SetContentText(contentText)
				.SetSmallIcon(smallIconResId)
				.SetDefaults((int)NotificationDefaults.Lights);
		}

		protected NotificationCompat.Builder PrepareNormalNotification(string contentText, string contentTitle, int smallIconResId, PendingIntent contentIntent)
		{
			return this.PrepareNormalNotification(contentText, contentTitle, smallIconResId).SetContentIntent(contentIntent);
		}

		protected NotificationCompat.Builder PrepareNormalNotification(string contentText, string contentTitle, int smallIconResId, long time, PendingIntent contentIntent)
		{
			return this.PrepareNormalNotification(contentText, contentTitle, smallIconResId, contentIntent).SetWhen(time);
		}

		/// <summary>
		/// The overloads chain from smaller to larger. This one builds title, text and icon, then
		/// adds the tap intent, then the post time, then the ticker, in that order.
		/// </summary>
		protected NotificationCompat.Builder PrepareNormalNotification(string contentText, string contentTitle, int smallIconResId, string ticker, long time, PendingIntent contentIntent)
		{
			return this.PrepareNormalNotification(contentText, contentTitle, smallIconResId, time, contentIntent).SetTicker(ticker);
		}

		protected NotificationCompat.Builder PrepareNormalNotification(string contentText, string contentTitle, int smallIconResId, string ticker, string contentInfo, long time, PendingIntent contentIntent) 
		{
			return PrepareNormalNotification(contentText, contentTitle, smallIconResId, ticker, time, contentIntent).SetContentInfo(contentInfo);
		}

		/// <summary>
		/// The large icon is passed through ImageUtils.CreateCircularBitmap before it is set,
		/// rather than being used as given.
		/// </summary>
		protected NotificationCompat.Builder PrepareNormalNotification(string contentText, string contentTitle, int smallIconResId, string ticker, long time, Bitmap largeIcon, PendingIntent contentIntent)
		{
			return PrepareNormalNotification(contentText, contentTitle, smallIconResId, ticker, time, contentIntent).SetLargeIcon( ImageUtils.CreateCircularBitmap( largeIcon , true));
		}

		protected NotificationCompat.Builder PrepareNormalNotification(string contentText, string contentTitle, int smallIconResId, string ticker, string contentInfo, long time, Bitmap largeIcon, PendingIntent contentIntent)
		{
			return PrepareNormalNotification(contentText, contentTitle, smallIconResId, ticker, contentInfo, time, contentIntent).SetLargeIcon( ImageUtils.CreateCircularBitmap( largeIcon , true));
		}

		protected NotificationCompat.Builder PrepareBigPictureNotification(string contentText, string contentTitle, int smallIconResId, string ticker, string contentInfo, string contentSummary, long time, Bitmap largeIcon, Bitmap contentPicture, PendingIntent contentIntent)
		{
			NotificationCompat.BigPictureStyle bigPicture = new NotificationCompat.BigPictureStyle();
			bigPicture.BigPicture(contentPicture);
			// Summary text is set only when supplied; a null summary leaves the style's own
			// default in place.
			if (contentSummary != null) 
			{
				bigPicture.SetSummaryText(contentSummary);
			}

			return PrepareNormalNotification(contentText, contentTitle, smallIconResId, ticker, contentInfo, time, largeIcon, contentIntent).SetStyle(bigPicture);
		}

		protected NotificationCompat.Builder PrepareBigTextNotification(string contentText, string contentTitle, int smallIconResId, string ticker, string contentInfo, string contentSummary, long time, Bitmap largeIcon, string largeText, PendingIntent contentIntent) 
		{
			NotificationCompat.BigTextStyle bigText = new NotificationCompat.BigTextStyle();
			bigText.BigText(largeText);
			if (contentSummary != null) 
			{
				bigText.SetSummaryText(contentSummary);
			}

			return PrepareNormalNotification(contentText, contentTitle, smallIconResId, ticker, contentInfo, time, largeIcon, contentIntent).SetStyle(bigText);
		}

		protected NotificationCompat.Builder PrepareInboxNotification(string contentText, string contentTitle, int smallIconResId, string ticker, string contentInfo, string contentSummary, long time, Bitmap largeIcon, string[] inbox, PendingIntent contentIntent)
		{
			NotificationCompat.InboxStyle inboxStyle = new NotificationCompat.InboxStyle();
			// Adds each string, in order, as one line of the expanded view. inbox must not be
			// null, because its Length is read directly.
			for (int index = 0; inbox.Length > index; index++) 
			{
				inboxStyle.AddLine(inbox[index]);
			}
			if (contentSummary != null) 
			{
				inboxStyle.SetSummaryText(contentSummary);
			}
			return PrepareNormalNotification(contentText, contentTitle, smallIconResId, ticker, contentInfo, time, largeIcon, contentIntent).SetStyle(inboxStyle);
		}
	}
}
