/*
 * Draws a presence badge over an avatar and looks up the image for each status. SetStatus maps a
 * ShowTypes value to a Status, reads the drawable id from that Status field's attribute through
 * EnumHelper, and stores the id in a cache request. Draw then fetches the bitmap from the shared
 * status image cache, decoding and caching it on a miss. A bounds change places the badge on the
 * image's circle at the upper right and sizes it from the radius.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Mono.EvmeTia.Core.BL.Models;
using LordaNix.Communication;
using Com.Evmetia.Ims.Managers;

namespace Com.Evmetia.Ims.Utilities
{
	[Obsolete]
	public static class EnumHelper
	{
		[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
		public class EnumAttr : Attribute
		{

		}

		/// <summary>
		/// Reflects on the enum field named by the value and returns its first EnumAttr, or null
		/// when the field has none.
		/// </summary>
		public static EnumAttr GetAttr(this Enum value)
		{
			System.Type type = value.GetType();
			var fi = type.GetField(value.ToString());

			EnumAttr[] attributes = (EnumAttr[])fi.GetCustomAttributes(typeof(EnumAttr), false);
			if (attributes.Length > 0)
				return attributes[0];

			return null;
		}
	}
}

namespace Com.Evmetia.Ims.Utilities.PhotoUtils
{
	public class StatusDrawable : Drawable
	{
		public class StatusAttr : Utilities.EnumHelper.EnumAttr
		{
			public StatusAttr()
				: base()
			{

			}

			public int DrawableId { get; set; }
		}

		public enum Status
		{
			[StatusAttr(DrawableId = Resource.Drawable.statusbar_online)]
			Online,
			[StatusAttr(DrawableId = Resource.Drawable.statusbar_away)]
			Away,
			[StatusAttr(DrawableId = Resource.Drawable.statusbar_unavailable)]
			Unavailable,
			[StatusAttr(DrawableId = Resource.Drawable.statusbar_dnd)]
			Dnd,
			[StatusAttr(DrawableId = Resource.Drawable.statusbar_invisible)]
			Invisible,
			[StatusAttr(DrawableId = Resource.Drawable.statusbar_nosubscription)]
			AwaitingForSubsciption
		}


		private Context _context;
		private Status _status;

		private StatusImageRequest _request;

		private Paint _statusPaint;
		private Paint _borderPaint;

		private float _statusCircleSize;
		private float _statusBorderSize;

		/// <summary>
		/// Hold the cosine and sine of -45 degrees, about 0.707 and -0.707, which put the badge up
		/// and to the right of centre because canvas y grows downward.
		/// </summary>
		private double _cos45;
		private double _sin45;
		private float _xCoordinate;
		private float _yCoordinate;

		private float _scaleX;
		private float _scaleY;

		private bool _showBorder;

		private Com.Evmetia.Ims.Managers.ImageCache _cache;

		public StatusDrawable(Context context)
		{
			// Only the application context is kept, and it is used only to decode resources.
			_context = context.ApplicationContext;

			_cos45 = System.Math.Cos(System.Math.PI / -4);
			_sin45 = System.Math.Sin(System.Math.PI / -4);

			_statusPaint = new Paint(PaintFlags.FilterBitmap | PaintFlags.AntiAlias);
			_borderPaint = new Paint(PaintFlags.AntiAlias);
			_borderPaint.Color = Color.White;

			_cache = EvmeTiaApplication.App.CacheManager.GetCache(CacheManager.Type.Statuses) as ImageCache;
			_request = new StatusImageRequest();
			// Until SetStatus is called, the badge shows the no-subscription image.
			_request.DrawableId = Resource.Drawable.statusbar_nosubscription;
		}


		/// <summary>
		/// The border is a filled circle, 1.2 times the badge radius, drawn first so the status
		/// image sits on it. The canvas is then moved to the top-left corner of the badge square.
		/// The scale is the badge diameter over the bitmap width, computed on the first draw and
		/// reused for both axes: a diameter of 17.9 and a 36 px bitmap give about 0.497.
		/// </summary>
		public override void Draw(Canvas canvas)
		{
			if (_showBorder)
				canvas.DrawCircle(_xCoordinate, _yCoordinate, _statusBorderSize, _borderPaint);

			canvas.Save();
			canvas.Translate(_xCoordinate - _statusCircleSize, _yCoordinate - _statusCircleSize);
			var image = GetImage();
			if (_scaleX == 0)
			{
				var size = 2 * _statusCircleSize;
				_scaleX = size / image.Width;
				_scaleY = _scaleX;
			}
			canvas.Scale(_scaleX, _scaleX);
			canvas.DrawBitmap(image, 0, 0, _statusPaint);
			canvas.Restore();
		}

		/// <summary>
		/// The cache is keyed by drawable id, so each status bitmap is decoded once for all badges
		/// that share the cache.
		/// </summary>
		private Bitmap GetImage()
		{
			var image = _cache.GetImage(_request);
			if (image == null)
			{
				image = BitmapFactory.DecodeResource(_context.Resources, _request.DrawableId);
				_cache.Put(_request.GenerateCacheKey(), image);
			}
			return image;
		}

		/// <summary>
		/// The radius is half the smaller side. Only width and height are used, so positions are
		/// relative to the origin of the bounds. For 100 by 80: radius 40, badge radius sqrt(80),
		/// about 8.94, border 10.73, and centre at 50 + 28.28 = 78.28 and 40 - 28.28 = 11.72.
		/// </summary>
		protected override void OnBoundsChange(Android.Graphics.Rect bounds)
		{
			base.OnBoundsChange(bounds);

			var width = bounds.Width();
			var height = bounds.Height();

			var minSize = width > height;
			var currentRadius = minSize ? height / 2f : width / 2f;

			_statusCircleSize = (float)System.Math.Sqrt(2 * currentRadius);
			_statusBorderSize = _statusCircleSize + (_statusCircleSize * 0.2f);

			_xCoordinate = (float)(width / 2f + currentRadius * _cos45);
			_yCoordinate = (float)(height / 2f + currentRadius * _sin45);
		}

		public override void SetColorFilter(Android.Graphics.ColorFilter cf)
		{

		}

		public override void SetAlpha(int alpha)
		{

		}

		public override int Opacity
		{
			get { return 0; }
		}



		public void SetStatus(Contact contact)
		{
			SetStatus(contact.Status);
		}

		/// <summary>
		/// Chat counts as online, and any value not listed falls to the awaiting-subscription
		/// status.
		/// </summary>
		public void SetStatus(ShowTypes showType)
		{
			if (ShowTypes.Chat == showType)
				_status = Status.Online;
			else if (ShowTypes.Away == showType)
				_status = Status.Away;
			else if (ShowTypes.DND == showType)
				_status = Status.Dnd;
			else if (ShowTypes.Invisible == showType)
				_status = Status.Invisible;
			else if (ShowTypes.Unavailable == showType)
				_status = Status.Unavailable;
			else
				_status = Status.AwaitingForSubsciption;

			_request.DrawableId = ((StatusAttr)_status.GetAttr()).DrawableId;

			InvalidateSelf();
		}

		public void SetShowBorder(bool show)
		{
			_showBorder = show;
			InvalidateSelf();
		}

		/// <summary>
		/// Recolouring a hidden border needs no redraw.
		/// </summary>
		public void SetBorderColor(Color color)
		{
			_borderPaint.Color = color;
			if (_showBorder)
				InvalidateSelf();
		}
	}

	public class StatusImageRequest : ICacheable
	{
		public int DrawableId { get; set; }

		public string GenerateCacheKey()
		{
			return DrawableId.ToString();
		}


	}
}
