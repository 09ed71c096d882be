/*
 * An ImageView that draws bitmap images clipped to a rounded rectangle. The styled-attribute
 * constructor reads a color and two radii from the UserIcon styleable. Bitmaps set through
 * SetImageBitmap, SetImageResource, or SetImageDrawable with a BitmapDrawable are wrapped in the
 * private StreamDrawable. On each Draw, that drawable paints the bitmap, scaled to its bounds,
 * into an offscreen bitmap masked by a rounded rectangle, then copies the result onto the view's
 * canvas. Drawables that are not BitmapDrawables are passed to the base class unchanged.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Graphics;

using Com.Evmetia.Ims.Utilities;
using System;
using Android.Graphics.Drawables;

namespace Com.Evmetia.Ims.Screens.Widget
{
    public class UserImageView : ImageView
    {
        public UserImageView(Context context) :
            this(context, null)
        {
        }

        public UserImageView(Context context, IAttributeSet attrs) :
            this(context, attrs, 0)
        {
        }

        /// <summary>
        /// Used when a managed wrapper is created for an existing Java view; it skips attribute
        /// reading, so the three fields keep their default of zero.
        /// </summary>
        public UserImageView(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {

        }

        public UserImageView(Context context, IAttributeSet attrs, int defStyle) :
            base(context, attrs, defStyle)
        {
            var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.UserIcon, defStyle, 0);

            color_bg = a.GetColor(Resource.Styleable.UserIcon_userIconColor, 0);
            radius = a.GetFloat(Resource.Styleable.UserIcon_userIconRadius, 0f);
            // inner_radius defaults to 5 when the attribute is absent; it becomes both the corner
            // radius and, truncated to an int, the margin of each StreamDrawable.
            inner_radius = a.GetFloat(Resource.Styleable.UserIcon_userInnerIconRadius, 5);
            a.Recycle();

            init();
        }

        private void init()
        {
        }

        int color_bg;
        float radius;
        float inner_radius;

        public override void SetBackgroundColor(Android.Graphics.Color color)
        {
            // Only records the color in color_bg; the base implementation is not called, so the
            // view's own background is left as it was.
            color_bg = color;
        }

        public override void SetImageBitmap(Android.Graphics.Bitmap bm)
        {
            // The bitmap is wrapped and handed straight to the base, bypassing buildImage since it
            // is already a StreamDrawable.
            Android.Graphics.Drawables.Drawable d = new StreamDrawable(bm, inner_radius, (int)inner_radius);
            base.SetImageDrawable(d);
        }

        public override void SetImageResource(int resId)
        {
            // Routed through SetImageDrawable so resource images get the same rounded wrapping as
            // other bitmaps.
            SetImageDrawable(Context.Resources.GetDrawable(resId));
        }

        public override void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable)
        {
            drawable = buildImage(drawable);
            base.SetImageDrawable(drawable);
        }

        private Android.Graphics.Drawables.Drawable buildImage(Android.Graphics.Drawables.Drawable drawable)
        {
            // Only BitmapDrawables are wrapped; their current bounds are copied onto the new
            // drawable so layout does not shift.
            if (drawable is Android.Graphics.Drawables.BitmapDrawable)
            {
                var bd = (Android.Graphics.Drawables.BitmapDrawable)drawable;
                var b = bd.Bounds;

                drawable = new StreamDrawable(bd.Bitmap, inner_radius, (int)inner_radius);
                drawable.Bounds = b;
            }
            return drawable;
        }

        /// <summary>
        /// Drawable that draws a single bitmap stretched to its bounds and masked to rounded
        /// corners.
        /// </summary>
        private class StreamDrawable : Android.Graphics.Drawables.Drawable
        {
            private readonly float mCornerRadius;
            private Android.Graphics.BitmapShader mBitmapShader;
            private readonly Android.Graphics.Paint mPaint;
            private readonly int mMargin;
            private int mTargetDensity;
            private Bitmap mBitmap;
            private int mBitmapWidth;
            private int mBitmapHeight;
            private bool mApplyGravity;

            private readonly bool USE_VIGNETTE = true;

            private readonly static int DEFAULT_PAINT_FLAGS =
                (int)(PaintFlags.Dither | PaintFlags.FilterBitmap);

            private void computeBitmapSize()
            {
                mBitmapWidth = mBitmap.GetScaledWidth(mTargetDensity);
                mBitmapHeight = mBitmap.GetScaledHeight(mTargetDensity);
            }

            private void setBitmap(Android.Graphics.Bitmap bitmap)
            {
                // Acts only when the bitmap actually changes: it recomputes the scaled size for
                // mTargetDensity, or sets both sizes to -1 for null, then invalidates.
                if (bitmap != mBitmap)
                {
                    mBitmap = bitmap;
                    if (bitmap != null)
                    {
                        computeBitmapSize();
                    }
                    else
                    {
                        mBitmapWidth = mBitmapHeight = -1;
                    }
                    InvalidateSelf();
                }
            }

            public StreamDrawable(Android.Graphics.Bitmap bitmap, float cornerRadius, int margin)
            {
                mCornerRadius = cornerRadius;

                mBitmap = bitmap;

                mPaint = new Android.Graphics.Paint();
                mPaint.AntiAlias = true;
                mPaint.SetShader(mBitmapShader);

                mMargin = margin;
            }


            protected override void OnBoundsChange(Android.Graphics.Rect bounds)
            {
                base.OnBoundsChange(bounds);
                mApplyGravity = true;
            }

            private readonly RectF mRect = new RectF();
            private Rect mRectBounds = new Rect();

            public override void Draw(Android.Graphics.Canvas canvas)
            {
                // Bounds are copied on every draw, so the output always follows the latest bounds.
                CopyBounds(mRectBounds);
                Bitmap mBitmap = this.mBitmap;
                // The corner radius used for drawing is the fixed 5 pixels passed here.
                getRoundedCornerBitmap(canvas, mBitmap, 5);
            }

            public void getRoundedCornerBitmap(Canvas canvasMain, Bitmap bitmap, int pixels)
            {
                Bitmap output = null;
                if (bitmap != null)
                {
                    int w, h;
                    w = mRectBounds.Width();
                    h = mRectBounds.Height();

                    // A new ARGB_8888 offscreen bitmap the size of the bounds is allocated on
                    // every draw; with a null bitmap, nothing is drawn at all.
                    output = Bitmap.CreateBitmap(w, h, Bitmap.Config.Argb8888);
                    var canvas = new Canvas(output);

                    var paint = new Paint();
                    paint.AntiAlias = true;
                    var rectF = new RectF(mRectBounds);
                    float roundPx = pixels;
                    // Clears to transparent, paints a gray rounded rectangle as a mask, and then
                    // SrcIn draws the bitmap only where the mask is opaque, so pixels outside the
                    // corner arcs stay transparent.
                    canvas.DrawARGB(0, 0, 0, 0);
                    paint.Color = Color.Gray;
                    canvas.DrawRoundRect(rectF, roundPx, roundPx, paint);
                    paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));
                    canvas.DrawBitmap(bitmap, null, mRectBounds, paint);
                    // The masked result is copied onto the real canvas at the same bounds.
                    canvasMain.DrawBitmap(output, null, mRectBounds, null);
                }
            }

            public override int Opacity
            {
                get
                {
                    // Reported as translucent because the clipped corners are transparent.
                    return (int)Format.Translucent;
                }
            }

            public override void SetAlpha(int alpha)
            {
                mPaint.Alpha = alpha;
            }

            public override void SetColorFilter(Android.Graphics.ColorFilter cf)
            {
                mPaint.SetColorFilter(cf);
            }
        }
    }
}
