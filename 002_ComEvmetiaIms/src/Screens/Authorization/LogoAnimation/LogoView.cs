/*
 * Draws a logo bitmap on a translucent surface kept above the window and slides it vertically
 * between its centred position and a fixed end top. It also pulses a radial glow drawn in OnDraw.
 * Show and Hide store the endpoints and start a LogoAnimator thread, whose progress callback
 * reaches Draw. Draw locks the surface canvas, clears it and draws the bitmap through a
 * translation matrix. The glow runs separately on the UI handler: DoGlowing reschedules itself
 * every 50 ms until StopGlowing or detachment clears _allowAnimate. SurfaceCreated paints the
 * first frame, and SurfaceDestroyed stops any running slide thread.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Com.Evmetia.Ims.Utilities;
using Com.Evmetia.Ims.Managers;

namespace Com.Evmetia.Ims.Screens.Authorization.LogoAnimation
{
    public class LogoView : SurfaceView, ISurfaceHolderCallback
    {
        public LogoView(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public LogoView(Context context)
            : this(context, null)
        {
        }

        public LogoView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _context = context;
            _clearPaint = new Paint();
            // The Clear transfer mode makes a full-canvas paint wipe the surface to transparent,
            // which Draw uses between frames so earlier logo positions leave no trail.
            _clearPaint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.Clear));
            _drawingPaint = new Paint(PaintFlags.AntiAlias);
            // Receive and draw only transparent part of LogoView (android logo and letters)
            this.SetZOrderOnTop(true);
            // Forcely set PixelFormat to TRANSLUCENT
            this.Holder.SetFormat(Format.Translucent);
            // Signal the surface is being created
            this.Holder.AddCallback(this);

            // Glow ticks are posted through this handler, so it must be set before StartGlowing
            // can be called.
            this._uiHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.UI);

            InitDrawingContent();
        }

        /// <summary>
        /// Also records the end top as the position for the initial draw when the surface is
        /// recreated, so a rebuilt surface shows the logo where the slide ends.
        /// </summary>
        public void Show(float duration)
        {
            _initTopPostion = _endTop;
            Animate(_initTop, _endTop, duration);
        }

        public void Hide(float duration)
        {
            _initTopPostion = _initTop;
            Animate(_endTop, _initTop, duration);
        }

        /// <summary>
        /// Runs on a SurfaceView only because InitDrawingContent calls SetWillNotDraw(false). The
        /// circle uses mDrawingPaint, whose shader and alpha DoGlowing keeps changing.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            if (_allowAnimate)
            {
                canvas.DrawCircle(_gradientX, _gradientY, _gradientRadius, mDrawingPaint);
            }
        }

        /// <summary>
        /// Stopping here keeps DoGlowing from reposting itself after the view leaves its window.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            StopGlowing();
            base.OnDetachedFromWindow();
        }

        public void StartGlowing()
        {
            _allowAnimate = true;
            _uiHandler.PostDelayed(DoGlowing, GLOWING_DURATION);
        }

        /// <summary>
        /// Only clears the flag: a tick already posted still runs once, but it does not repost, and
        /// OnDraw then skips the circle.
        /// </summary>
        public void StopGlowing()
        {
            _allowAnimate = false;
        }

        /// <summary>
        /// Bounces _step between 0 and 9 and uses it as an index into ALPHA_ANIMATION_VALUES. It
        /// starts at 9 going down, so the sequence is 9→8→…→0; at 0 the direction flips and it
        /// climbs back to 9. A full cycle is 18 ticks of 50 ms, about 0.9 s.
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

            if (_step == ENDSTEP || _step == STARTSTEP)
            {
                // Flips direction at either end, so the index never leaves 0..9.
                this._isIncreaseDirection = _step == STARTSTEP ? true : false;
            }
            mDrawingPaint.Alpha = ALPHA_ANIMATION_VALUES[_step];
            this.Invalidate();
            if (_allowAnimate)
            {
                _uiHandler.PostDelayed(DoGlowing, GLOWING_DURATION);
            }
        }

        /// <summary>
        /// The endpoints are stored before the thread starts because Draw reads them from that
        /// worker thread.
        /// </summary>
        private void Animate(float fromY, float toY, float duration)
        {
            this._fromY = fromY;
            this._toY = toY;
            this._logoAnimator = new LogoAnimator(this.DoDraw, duration);
            this._logoAnimator.Start();
        }

        private void DoDraw(float interpolateTime)
        {
            Draw(interpolateTime, false);
        }

        /// <summary>
        /// The matrix ends up as a translation of (_initLeft, _fromY + dy). For example, fromY 500,
        /// toY 40 and progress 0.5 give dy = -230, so the logo is drawn at y 270.
        /// </summary>
        private void Draw(float interpolateTime, bool initialDrawing)
        {
            float dy = (this._toY - this._fromY) * interpolateTime;
            this._matrix.SetTranslate(this._initLeft, dy);
            this._matrix.PreTranslate(0, _fromY);

            try
            {
                // LockCanvas may return null while the surface is not ready, so drawing is skipped
                // in that case.
                this._canvas = this.Holder.LockCanvas();
                lock (Holder)
                {
                    if (this._canvas != null)
                    {
                        if (initialDrawing)
                        {
                            // The first frame uses the static flag on AuthorizationActivity: until
                            // the appear animation has been shown, the logo goes at the recorded
                            // start position, otherwise at the end top.
                            this._canvas.DrawBitmap(_logoIcon, this._initLeft, !AuthorizationActivity._isApearAnimationShown ? _initTopPostion : _endTop, _drawingPaint);
                        }
                        else
                        {
                            _canvas.DrawPaint(_clearPaint);
                            _canvas.DrawBitmap(_logoIcon, _matrix, _drawingPaint);
                        }
                    }
                }
            }
            finally
            {
                // do this in a finally so that if an exception is thrown
                // during the above, we don't leave the Surface in an
                // inconsistent state
                if (_canvas != null)
                {
                    this.Holder.UnlockCanvasAndPost(_canvas);
                }
            }
        }

        #region ISurfaceHolderCallback
        public void SurfaceChanged(ISurfaceHolder holder, Format format, int width, int height)
        {
        }

        /// <summary>
        /// Paints progress 0 as soon as the surface exists, so the logo is visible before any slide
        /// starts.
        /// </summary>
        public void SurfaceCreated(ISurfaceHolder holder)
        {
            this.Draw(0, initialDrawing: true);
        }

        /// <summary>
        /// Stops the slide thread so it does not keep locking a surface that is gone.
        /// </summary>
        public void SurfaceDestroyed(ISurfaceHolder holder)
        {
            if (_logoAnimator != null)
            {
                _logoAnimator.DestroyWorker();
            }
        }

        #endregion

        /// <summary>
        /// _endTop is 40 in portrait and -350 in landscape. The start position centres the icon
        /// with integer division; for example, device width 1080 and icon width 300 give left 390.
        /// The glow centre is fixed at the icon's horizontal middle and 50 dp below the centred
        /// top, with a 30 dp radius, and it does not follow the slide.
        /// </summary>
        private void InitDrawingContent()
        {
            this._endTop = EvmeTiaApplication.App.IsInPortraitMode() ? this._endTopPortrait : this._endTopLandScape;
            this._logoIcon = BitmapFactory.DecodeResource(_context.Resources, Resource.Drawable.drawAnimation);
            this._iconWidth = this._logoIcon.Width;
            this._iconHeight = this._logoIcon.Height;
            this._initLeft = (EvmeTiaApplication.App.DeviceWidth - _iconWidth) / 2;
            this._initTop = (EvmeTiaApplication.App.DeviceHeight - _iconHeight) / 2;
            this._initTopPostion = _initTop;
            this._matrix = new Matrix();

            this.SetWillNotDraw(false);
            this.mDrawingPaint = new Paint();
            this.mDrawingPaint.AntiAlias = true;
            this.mDrawingPaint.Dither = true;
            this.mDrawingPaint.Color = this.Context.Resources.GetColor(Resource.Color.background_color);
            // Once the shader below is set, the gradient supplies the colour, while this alpha
            // (and later DoGlowing's values) still scales it.
            this.mDrawingPaint.Alpha = ALPHA;

            this._gradientX = _initLeft + _iconWidth / 2;
            this._gradientY = _initTop + ImageUtils.GetPixelsFromDips(50);
            this._gradientRadius = ImageUtils.GetPixelsFromDips(30);
            this.mGradientShader = new RadialGradient(_gradientX, _gradientY, _gradientRadius, GRADIENT_COLOR_SCHEME, GRADIENT_COLOR_POSITIONS, Shader.TileMode.Clamp);
            this.mDrawingPaint.SetShader(mGradientShader);
        }

        public const int FROMCURRENTPOSITION = -1;
        /// <summary>
        /// The stops fall from alpha 250 at the centre to 140 at 0.9, 10 at 0.98 and 0 at the rim,
        /// so the glow fades out at its edge.
        /// </summary>
        private static readonly int[] GRADIENT_COLOR_SCHEME = new int[] { Color.Argb(250, 203, 117, 61), Color.Argb(140, 203, 117, 61), Color.Argb(10, 226, 226, 226), Color.Argb(0, 255, 255, 255) };
        private static readonly float[] GRADIENT_COLOR_POSITIONS = new float[] { 0.0f, 0.9f, 0.98f, 1.0f };
        private const int ALPHA = 230;
        /// <summary>
        /// Ten entries, one for each _step from STARTSTEP (0) to ENDSTEP (9).
        /// </summary>
        private static readonly int[] ALPHA_ANIMATION_VALUES = { 10, 35, 50, 80, 100, 120, 150, 180, 210, 235 };
        private const int STARTSTEP = 0;
        private const int ENDSTEP = 9;
        /// <summary>
        /// Delay in milliseconds between glow ticks.
        /// </summary>
        private static readonly int GLOWING_DURATION = 50;
        private Context _context;
        private Bitmap _logoIcon = null;
        private Matrix _matrix;
        private LogoAnimator _logoAnimator = null;
        private Canvas _canvas = null;
        private Paint _clearPaint;
        private Paint _drawingPaint;
        private float _fromY;
        private float _toY;
        private int _initLeft;
        private int _initTop;
        private int _iconWidth;
        private int _iconHeight;
        private readonly int _endTopPortrait = 40;
        private readonly int _endTopLandScape = -350;
        private int _endTop;
        private int _initTopPostion;
        /// <summary>
        /// Starting at ENDSTEP makes the glow begin at its brightest value and dim first.
        /// </summary>
        private int _step = ENDSTEP;
        private bool _allowAnimate;
        private bool _isIncreaseDirection;
        private int _gradientX;
        private int _gradientY;
        private int _gradientRadius;
        private Paint mDrawingPaint;
        private RadialGradient mGradientShader;
        private Handler _uiHandler;
    }
}
