using System;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;

namespace Com.Evmetia.Ims.Utilities.PhotoUtils
{
	/// <summary>
	/// Drawable that paints a bitmap clipped to a circle or a rounded rectangle, fitted into its
	/// bounds according to the scale type.
	/// </summary>
	public class ShapeBitmapDrawable : Drawable
	{
		/// <summary>
		/// Values as in the shapeType attribute of the ShapeView styleable.
		/// </summary>
		public enum Shape
		{
			Circle = 0,
			RoundedRectangle = 1
		}

		private const float CornerRadiusDips = 8f;

		private Bitmap _bitmap;
		private BitmapShader _shader;
		private readonly Paint _paint;
		private readonly Matrix _shaderMatrix = new Matrix();
		private readonly RectF _drawRect = new RectF();
		private readonly float _cornerRadius;
		private Shape _shape;
		private ImageView.ScaleType _scaleType;

		public ShapeBitmapDrawable(Bitmap bitmap, Resources resources)
		{
			_paint = new Paint(PaintFlags.AntiAlias | PaintFlags.FilterBitmap);
			_cornerRadius = CornerRadiusDips * resources.DisplayMetrics.Density;
			SetBitmap(bitmap);
		}

		public Bitmap Bitmap
		{
			get { return _bitmap; }
		}

		/// <summary>
		/// Replaces the bitmap (null clears it). Returns true when the change was reported to the
		/// callback, false when there is none and the owner has to redraw itself.
		/// </summary>
		public bool SetBitmap(Bitmap bitmap)
		{
			_bitmap = bitmap;
			_shader = bitmap == null ? null : new BitmapShader(bitmap, Shader.TileMode.Clamp, Shader.TileMode.Clamp);
			_paint.SetShader(_shader);
			UpdateShaderMatrix();
			if (Callback == null)
			{
				return false;
			}
			InvalidateSelf();
			return true;
		}

		public void SetShape(Shape shape)
		{
			if (_shape == shape)
				return;
			_shape = shape;
			InvalidateSelf();
		}

		public void SetScaleType(ImageView.ScaleType scaleType)
		{
			if (_scaleType == scaleType)
				return;
			_scaleType = scaleType;
			UpdateShaderMatrix();
			InvalidateSelf();
		}

		public override int IntrinsicWidth
		{
			get { return _bitmap == null ? -1 : _bitmap.Width; }
		}

		public override int IntrinsicHeight
		{
			get { return _bitmap == null ? -1 : _bitmap.Height; }
		}

		public override void Draw(Canvas canvas)
		{
			if (_bitmap == null)
				return;

			if (_shape == Shape.Circle)
			{
				float radius = Math.Min(_drawRect.Width(), _drawRect.Height()) / 2f;
				canvas.DrawCircle(_drawRect.CenterX(), _drawRect.CenterY(), radius, _paint);
			}
			else
			{
				canvas.DrawRoundRect(_drawRect, _cornerRadius, _cornerRadius, _paint);
			}
		}

		public override void SetAlpha(int alpha)
		{
			_paint.Alpha = alpha;
			InvalidateSelf();
		}

		public override void SetColorFilter(ColorFilter cf)
		{
			_paint.SetColorFilter(cf);
			InvalidateSelf();
		}

		public override int Opacity
		{
			get { return (int)Format.Translucent; }
		}

		protected override void OnBoundsChange(Rect bounds)
		{
			base.OnBoundsChange(bounds);
			UpdateShaderMatrix();
		}

		/// <summary>
		/// FitXY stretches the bitmap over the bounds; the fit types show it whole, centred; any
		/// other type (the default) fills the bounds and crops the overflow, centred.
		/// </summary>
		private void UpdateShaderMatrix()
		{
			var bounds = Bounds;
			_drawRect.Set(bounds);
			if (_shader == null || bounds.Width() <= 0 || bounds.Height() <= 0)
				return;

			float width = _bitmap.Width;
			float height = _bitmap.Height;
			float scaleX = bounds.Width() / width;
			float scaleY = bounds.Height() / height;

			_shaderMatrix.Reset();
			if (_scaleType == ImageView.ScaleType.FitXy)
			{
				_shaderMatrix.SetScale(scaleX, scaleY);
				_shaderMatrix.PostTranslate(bounds.Left, bounds.Top);
			}
			else
			{
				bool fit = _scaleType == ImageView.ScaleType.FitCenter || _scaleType == ImageView.ScaleType.CenterInside
					|| _scaleType == ImageView.ScaleType.FitStart || _scaleType == ImageView.ScaleType.FitEnd;
				float scale = fit ? Math.Min(scaleX, scaleY) : Math.Max(scaleX, scaleY);
				float dx = (bounds.Width() - width * scale) / 2f;
				float dy = (bounds.Height() - height * scale) / 2f;
				_shaderMatrix.SetScale(scale, scale);
				_shaderMatrix.PostTranslate(bounds.Left + dx, bounds.Top + dy);
				if (fit)
				{
					// Only the part covered by the bitmap is painted.
					_drawRect.Set(bounds.Left + dx, bounds.Top + dy, bounds.Right - dx, bounds.Bottom - dy);
				}
			}
			_shader.SetLocalMatrix(_shaderMatrix);
		}
	}
}
