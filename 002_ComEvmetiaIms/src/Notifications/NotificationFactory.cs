/*
 * Adds the concrete notification recipes that do not depend on platform version on top of the base
 * builder helpers. It also declares the text-message, join-request and contact-appear recipes that
 * version-specific subclasses must supply. Two helpers serve those subclasses: a tap intent that
 * opens a chat, and a formatter that prefixes the sender's name. Every method returns an unbuilt
 * builder, which EvmeTiaNotificationManager builds and posts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.App;
using Android.Text;
using Android.Widget;
using Com.Evmetia.Ims.Actions.Navigation;
using Com.Evmetia.Ims.Screens.Chats;
using Com.Evmetia.Ims.Screens.Util;
using LordaNix.Cry.Events;
using LordaNix.Dto.Sync;
using Mono.EvmeTia.Core.BL.Models;
using Resources = Android.Content.Res.Resources;
using File = Mono.EvmeTia.Core.BL.Models.File;
using Log = Android.Util.Log;
using Com.Evmetia.Ims.Utilities;

namespace Com.Evmetia.Ims.Notifications
{
	internal abstract class NotificationFactory : BaseNotificationFactory
	{
		/// <summary>
		/// Group avatar, decoded once from resources in the constructor and available to
		/// subclasses.
		/// </summary>
		protected Bitmap _defaultBitmapGroup;
		
		public abstract NotificationCompat.Builder CreateTextMessageNotification(Chat chat, Message message, List<Contact> contacts, int numberOfUnreadMessages, long time);
		
		public abstract NotificationCompat.Builder CreateContactJoinRequestNotification(Contact contact);
		
		public abstract NotificationCompat.Builder CreateContactAppearsNotification(Contact contact);
		
		protected NotificationFactory(Context context)
            : base(context)
		{
			_defaultBitmapGroup = BitmapFactory.DecodeResource(_context.Resources, Resource.Drawable.ic_avatar_group);
		}

		public NotificationCompat.Builder CreateServiceNotification(bool isRunning)
		{
			Intent intent = new Intent(this._context, typeof(ChatsActivity));
			intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.ClearTop);
			// Request code 0 with UpdateCurrent, so each call reuses and refreshes one pending
			// intent for the chats screen.
			PendingIntent serviceContentIntent = PendingIntent.GetActivity(_context, 0, intent, PendingIntentFlags.UpdateCurrent);
			string contentText = this._context.GetString(isRunning ? Resource.String.notification_connected : Resource.String.notification_not_connected);
			string contentTitle = this._context.GetString(Resource.String.app_title);
			string ticker = this._context.GetString(Resource.String.notification_service);
			long time = TimeUtils.DateTimeToMilliseconds(DateTime.UtcNow);
			int smallIconResId = isRunning ? Resource.Drawable.ic_logo_connected : Resource.Drawable.ic_logo_not_connected;
			// SetLights with zero colour and zero durations overrides the lights default requested
			// by the base builder.
			return PrepareNormalNotification(contentText, contentTitle, smallIconResId, ticker, time, serviceContentIntent).SetLights(0, 0, 0);
		}

		public NotificationCompat.Builder CreateFileNotification(Message message, FileStatusType fileStatus)
		{
			// A file must exist for message.MessageInfId, because its Name is read for the title.
			File file = EvmeTiaApplication.App.Core.File.GetFile(message.MessageInfId);
			PendingIntent notificationIntent = CreateChatContentIntent(message.ChatId);
			string title = string.Format(_context.GetString(Resource.String.notification_file), new object[] { file.Name });
			// The text is one of four strings. Status picks success or error, then whether the
			// owner is the sender picks sent or received; for example, the owner's file with
			// status FileSend gets notification_file_send_.
			string text = fileStatus == FileStatusType.FileSend ? this._context.GetString( ( message.From == SpecialIds.OwnerId ) ? Resource.String.notification_file_send_ : Resource.String.notification_file_recive_) : this._context.GetString(( message.From == SpecialIds.OwnerId ) ? Resource.String.notification_file_send_error : Resource.String.notification_file_recive_error);
			long time = TimeUtils.DateTimeToMilliseconds(DateTime.UtcNow);
			string ticker = title + " " + text;
			// This drawable is chosen by status and passed as the icon argument of the normal
			// notification.
			int largeIcon = fileStatus == FileStatusType.FileSend ? Resource.Drawable.background_notification_file_success: Resource.Drawable.background_notification_file_error;
			return PrepareNormalNotification(text, title, largeIcon, ticker, time, notificationIntent).SetAutoCancel(true);
		}

		protected PendingIntent CreateChatContentIntent(int id, bool openViaChatId = true)
		{
			// The chat ID is also the pending intent's request code, so each chat gets its own
			// pending intent instead of overwriting another chat's.
			Intent intent = openViaChatId ? IntentFactory.Instance.CreateChatIntentByChatId(_context, id, true) : IntentFactory.Instance.CreateChatIntentByContactId(_context, id, true);
			if (UIUtils.IsJellyBean)
			{
				Intent chatsIntent = new Intent(this._context, typeof(ChatsActivity));
				// On Jelly Bean two intents are packed, putting the chats list under the chat so
				// that Back from the chat returns there.
				return PendingIntent.GetActivities(this._context, id, new Intent[] { chatsIntent, intent }, PendingIntentFlags.UpdateCurrent);
			}
			else
			{
				if (!EvmeTiaApplication.App.IsTablet)
				{
					// On older versions, phones mark the intent as coming from a notification;
					// tablets do not.
					intent.PutExtra("navigate_from_notification", true);
				}
				return PendingIntent.GetActivity(this._context, id, intent, PendingIntentFlags.UpdateCurrent);
			}
		}

		protected string FormatMessageWithSenderIfNeaded(string messageText, int numberOfUnreadMessages, Chat chat, List<Contact> contacts)
		{
			// The prefix is added only for a private chat with exactly one unread message, and
			// only when the last sender is among the contacts. For example, "hi" from a contact
			// named Sam becomes "Sam: hi".
			if (chat.Type == ChatType.Private && numberOfUnreadMessages == 1)
			{
				Contact contact = contacts.Find(item => item.ID == chat.LastMessageSenderId);
				messageText = contact != null ? contact.Name + ": " + messageText : messageText;
			}
			return messageText;
		}

		public NotificationCompat.Builder CreateMustUpgradeNotification()
		{
			string titleText = this._context.GetString(Resource.String.app_title);
			string somethingWrongText = this._context.GetString(Resource.String.smth_went_wrong);
			string mustUPgradeText = titleText + " " +somethingWrongText;
			// Passes a null content intent. The ticker joins the app title and the error text with
			// a space.
			return PrepareNormalNotification(somethingWrongText, titleText, Resource.Drawable.ic_logo_connected, mustUPgradeText, TimeUtils.DateTimeToMilliseconds(DateTime.UtcNow), null).SetAutoCancel(true);
		}
	}
}
