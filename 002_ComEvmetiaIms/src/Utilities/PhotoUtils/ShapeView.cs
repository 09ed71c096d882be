/*
 * Image view that wraps every bitmap it is given in a ShapeBitmapDrawable and keeps that
 * drawable's shape and scale type in step with the view. Each image setter first converts or wraps
 * its input. It then pushes the current Shape and scale type into the drawable before handing it
 * to ImageView. SetScaleType and SetShape reapply both to the drawable already shown.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Util;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Com.Evmetia.Ims.Utilities.PhotoUtils
{
	public class ShapeView : ImageView, IImageSetable
	{
		public ShapeBitmapDrawable.Shape Shape { get; set; }

		private ImageView.ScaleType _scaleType;

		public ShapeView(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
		{

		}

		public ShapeView(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
			Init(context, attrs);
		}

		public ShapeView(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			Init(context, attrs);
		}



		/// <summary>
		/// Styleable index 0 holds the shape as an int, cast straight to the enum, with 0 as the
		/// default. Subclasses override this method and call it before reading their own
		/// attributes.
		/// </summary>
		protected virtual void Init(Context context, IAttributeSet attrs)
		{
			var typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.ShapeView);
			try
			{
				Shape = (ShapeBitmapDrawable.Shape)(typedArray.GetInt(0, 0));
			}
			finally
			{
				typedArray.Recycle();
			}
		}

		/// <summary>
		/// Every centering and fit type is given to ImageView as FitXy, so the drawable fills the
		/// view. The requested type is stored and passed to the ShapeBitmapDrawable to apply
		/// itself. Other types, such as Matrix, reach ImageView unchanged.
		/// </summary>
		public override void SetScaleType(ImageView.ScaleType scaleType)
		{
			if (_scaleType == scaleType)
				return;

			_scaleType = scaleType;

			if (scaleType == ScaleType.Center
				|| scaleType == ScaleType.CenterCrop
				|| scaleType == ScaleType.CenterInside
				|| scaleType == ScaleType.FitCenter
				|| scaleType == ScaleType.FitStart
				|| scaleType == ScaleType.FitEnd
				|| scaleType == ScaleType.FitXy)
			{
				base.SetScaleType(ScaleType.FitXy);
			}
			else
			{
				base.SetScaleType(scaleType);
			}

			UpdateDrawableAttributes(Drawable);

			Invalidate();
		}

		/// <summary>
		/// Null stays null and a ShapeBitmapDrawable is reused as it is. A BitmapDrawable is
		/// wrapped around its bitmap, and anything else, such as a colour drawable, throws
		/// ArgumentException.
		/// </summary>
		private ShapeBitmapDrawable ConvertToShapeDrawable(Drawable drawable)
		{
			if (drawable == null)
				return null;

			if (drawable is ShapeBitmapDrawable)
				return (ShapeBitmapDrawable)drawable;

			if (drawable is BitmapDrawable)
				return new ShapeBitmapDrawable(((BitmapDrawable)drawable).Bitmap, base.Context.Resources);

			throw new ArgumentException("Avatar view can only work with bitmap drawable");
		}

		public override void SetImageBitmap(Bitmap bm)
		{
			if (bm == null)
			{
				SetImageDrawable(null);
				return;
			}
			var drawable = new ShapeBitmapDrawable(bm, base.Context.Resources);
			this.UpdateDrawableAttributes(drawable);
			base.SetImageDrawable(drawable);

		}

		public override void SetImageDrawable(Drawable dr)
		{
			var drawable = ConvertToShapeDrawable(dr);
			UpdateDrawableAttributes(drawable);
			base.SetImageDrawable(drawable);
		}

		/// <summary>
		/// Id 0 or a missing resource leaves the drawable null, which clears the image. A resource
		/// that is found but is not a bitmap throws from the conversion.
		/// </summary>
		public override void SetImageResource(int resId)
		{
			Drawable drawable = null;
			if (resId != 0)
			{
				try
				{
					drawable = Resources.GetDrawable(resId);
				}
				catch (Android.Content.Res.Resources.NotFoundException ex)
				{
					ex.PrintStackTrace();

				}
			}

			if (drawable != null)
				drawable = ConvertToShapeDrawable(drawable);

			this.UpdateDrawableAttributes(drawable);
			base.SetImageDrawable(drawable);
		}


		public void SetShape(ShapeBitmapDrawable.Shape shape)
		{
			this.Shape = shape;
			UpdateDrawableAttributes(Drawable);
			Invalidate();
		}

		/// <summary>
		/// Drawables that are not ShapeBitmapDrawable are left as they are.
		/// </summary>
		private void UpdateDrawableAttributes(Drawable drawable)
		{
			if (drawable == null)
				return;

			if (drawable is ShapeBitmapDrawable)
			{
				var output = (ShapeBitmapDrawable)drawable;
				output.SetScaleType(_scaleType);
				output.SetShape(this.Shape);
			}

		}

		protected override void OnDraw(Android.Graphics.Canvas canvas)
		{
			base.OnDraw(canvas);

		}



		public Android.Views.View AsView()
		{
			return this;
		}
	}
}
