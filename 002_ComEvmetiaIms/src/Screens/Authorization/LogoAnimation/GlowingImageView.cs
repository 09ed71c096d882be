/*
 * Draws a pulsing orange radial glow behind an image. The gradient circle is sized on first layout
 * and drawn in OnDraw beneath the image. Its paint alpha is stepped through a table by a callback
 * posted every 50 ms while glowing is allowed. StartGlowing begins the posting, while StopGlowing
 * and detaching from the window hide the glow and end rescheduling.
 */
using System;

using Android.Content;
using Android.Util;
using Android.OS;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;

using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Utilities;

namespace Com.Evmetia.Ims.Screens.Authorization.LogoAnimation
{
	public class GlowingImageView : ImageView
	{
		private const int ALPHA = 230;
		private const int STARTSTEP = 0;
		private const int ENDSTEP = 9;

		private bool _isIncreaseDirection = true;
		/// <summary>
		/// Colour stops for GRADIENT_COLOR_POSITIONS: near-opaque orange at the centre, fading by
		/// 90 to 98 percent of the radius and fully transparent at the edge.
		/// </summary>
		private static readonly int[] GRADIENT_COLOR_SCHEME = new int[] { Color.Argb(250, 203, 117, 61), Color.Argb(140, 203, 117, 61), Color.Argb(10, 226, 226, 226), Color.Argb(0, 255, 255, 255) };
		private static readonly float[] GRADIENT_COLOR_POSITIONS = new float[] { 0f, .9f, .98f, 1f };
		private static readonly int GLOWING_DURATION = 50;
		/// <summary>
		/// Indexed by _step, which stays between 0 and 9, so the glow fades in over these ten
		/// alphas and back out.
		/// </summary>
		private static readonly int[] ALPHA_ANIMATION_VALUES =
		{
			10, 35, 50, 80, 100, 120, 150, 180, 210, 235
		};

		private Context _context;
		private Bitmap _drawingBitmap;
		private Paint _drawingPaint;
		private bool _allowAnimate;
		private int _step;
		private Paint mDrawingPaint;
		private int _gradientX;
		private int _gradientY;
		private int _gradientRadius;
		private RadialGradient mGradientShader;
		private Handler _uiHandler;

		public GlowingImageView(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
		{ }

		public GlowingImageView(Context context)
			: this(context, null)
		{ }

		public GlowingImageView(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			_context = context;

			_uiHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.UI);

			InitDrawingContent();
		}

		private void InitDrawingContent()
		{
			SetWillNotDraw(false);

			this.mDrawingPaint = new Paint();
			this.mDrawingPaint.AntiAlias = true;
			this.mDrawingPaint.Dither = true;
			this.mDrawingPaint.Color = Context.Resources.GetColor(Resource.Color.MainOrange);
			// Alpha starts at zero so the circle drawn in OnDraw stays invisible until glowing
			// begins.
			this.mDrawingPaint.Alpha = 0;
		}

		protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
		{
			base.OnLayout(changed, left, top, right, bottom);

			// The shader is built only once, from the first laid-out size, so later size changes
			// do not move or resize the glow.
			if (mGradientShader == null)
			{
				if (this.mDrawingPaint == null)
				{
					InitDrawingContent();
				}

				// The glow is centred horizontally and 40 units above the vertical centre, with
				// radius 30, in the units returned by GetPixelsFromDips.
				this._gradientX = base.Width / 2;
				this._gradientY = base.Height / 2 - ImageUtils.GetPixelsFromDips(40f);
				this._gradientRadius = ImageUtils.GetPixelsFromDips(30f);

				mGradientShader = new RadialGradient(this._gradientX, this._gradientY, this._gradientRadius, GRADIENT_COLOR_SCHEME, GRADIENT_COLOR_POSITIONS, Shader.TileMode.Clamp);

				this.mDrawingPaint.SetShader(this.mGradientShader);
			}
		}

		public override void SetImageBitmap(Bitmap bm)
		{
			base.SetImageBitmap(bm);

			this._drawingBitmap = bm;
		}

		public override void SetImageDrawable(Drawable drawable)
		{
			base.SetImageDrawable(drawable);

			this._drawingBitmap = ((BitmapDrawable)drawable).Bitmap;
		}

		protected override void OnDraw(Canvas canvas)
		{
			// Drawing the circle before the base image puts the glow behind it.
			canvas.DrawCircle(_gradientX, _gradientY, _gradientRadius, mDrawingPaint);
			base.OnDraw(canvas);
		}

		protected override void OnDetachedFromWindow()
		{
			StopGlowing();
			base.OnDetachedFromWindow();
		}

		public void StartGlowing()
		{
			_allowAnimate = true;

			if (_uiHandler == null)
			{
				_uiHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.UI);
			}

			_uiHandler.PostDelayed(DoGlowing, GLOWING_DURATION);
		}

		public void StopGlowing()
		{
			this.mDrawingPaint.Alpha = 0;
			_allowAnimate = false;
		}

		/// <summary>
		/// From _step 0, each tick adds one until 9, where the direction flips and it counts down
		/// to 0, so one full pulse takes 18 ticks, about 900 ms; _step is not reset on stop, so a
		/// restart resumes mid-pulse.
		/// </summary>
		private void DoGlowing()
		{
			if (_step <= ENDSTEP && _isIncreaseDirection)
			{
				_step++;
			}
			else if (_step >= STARTSTEP && !_isIncreaseDirection)
			{
				_step--;
			}

			if ((_step == ENDSTEP) || (_step == STARTSTEP))
			{
				_isIncreaseDirection = (_step == STARTSTEP);
			}

			mDrawingPaint.Alpha = ALPHA_ANIMATION_VALUES[_step];

			Invalidate();

			if (_allowAnimate)
			{
				_uiHandler.PostDelayed(DoGlowing, GLOWING_DURATION);
			}
			else
			{
				mDrawingPaint.Alpha = 0;
			}
		}
	}
}
