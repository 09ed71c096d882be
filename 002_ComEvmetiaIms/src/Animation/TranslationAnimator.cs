/*
 * Animates a view between two positions in one of two ways: it draws the view offset through the
 * transformation matrix, or it rewrites the view's layout margins on every frame and asks for a
 * new layout. Animate stores the endpoints, the target view and its layout parameters into fields,
 * attaches the shared listener and starts the animation on the view. ApplyTransformation then
 * reads those fields on each frame. An instance carries state for one view at a time, because each
 * Animate call overwrites it. Start and end are reported through an optional callback that
 * receives the state constants below.
 */
using System;
using Android.Graphics;
using Android.Views.Animations;
using Android.Widget;
using Android.Runtime;
using Android.Views;

namespace Com.Evmetia.Ims.Animation
{
    public class TranslationAnimator : Android.Views.Animations.Animation
    {
        private float FromX;

        private float ToX;

        private float FromY;

        private float ToY;

        private int StartDelay;

        private bool TranslateViewByParams;

        private View animatedView;

        private ViewGroup.LayoutParams viewParams;

        public static readonly int ANIMATION_STARTED = 1;

        public static readonly int ANIMATION_ENDED = 2;

        /// <summary>
        /// One listener instance is created per animator and reattached on every Animate call; only
        /// its callback changes between calls.
        /// </summary>
        private readonly TranslationAnimationListener mAnimationListener;

        /// <summary>
        /// Bridges the Java listener interface to the C# callback. Repeats are not reported, and a
        /// null callback makes start and end silent.
        /// </summary>
        class TranslationAnimationListener : Java.Lang.Object, Android.Views.Animations.Animation.IAnimationListener
        {
            private AnimationCallback callback;

            public AnimationCallback Callback
            {
                set { callback = value; }
            }

            void Android.Views.Animations.Animation.IAnimationListener.OnAnimationEnd(Android.Views.Animations.Animation animation)
            {
                if (callback != null)
                    callback(ANIMATION_ENDED);
            }

            void Android.Views.Animations.Animation.IAnimationListener.OnAnimationRepeat(Android.Views.Animations.Animation animation)
            {

            }

            void Android.Views.Animations.Animation.IAnimationListener.OnAnimationStart(Android.Views.Animations.Animation animation)
            {
                if (callback != null)
                    callback(ANIMATION_STARTED);
            }
        }

        public TranslationAnimator()
        {
            mAnimationListener = new TranslationAnimationListener();
        }

        public delegate void AnimationCallback(int state);

        /// <summary>
        /// The three short overloads keep Y at zero and pass true for translateLayoutParams, so
        /// they move the view through its margins rather than the drawing matrix.
        /// </summary>
        public void Animate(View view, float fromX, float toX, long duration, IInterpolator interpolator)
        {
            Animate(view, fromX, toX, 0, 0, duration, 0, interpolator, null, true);
        }

        public void Animate(View view, float fromX, float toX, long duration, int delay, IInterpolator interpolator)
        {
            Animate(view, fromX, toX, 0, 0, duration, delay, interpolator, null, true);
        }

        public void Animate(View view, float fromX, float toX, long duration, IInterpolator interpolator, AnimationCallback callback)
        {
            Animate(view, fromX, toX, 0, 0, duration, 0, interpolator, callback, true);
        }

        /// <summary>
        /// The layout parameters are captured here, so the margin path edits the object the view
        /// held when the animation started.
        /// </summary>
        public void Animate(View view, float fromX, float toX, float fromY, float toY, long duration, int delay, IInterpolator interpolator, AnimationCallback callback, bool translateLayoutParams)
        {
            animatedView = view;
            viewParams = animatedView.LayoutParameters;

            FromX = fromX;
            ToX = toX;
            FromY = fromY;
            ToY = toY;
            TranslateViewByParams = translateLayoutParams;
            mAnimationListener.Callback = callback;
            StartDelay = delay;
            SetAnimationListener(mAnimationListener);
            Interpolator = interpolator;
            Duration = duration;
            animatedView.StartAnimation(this);
            
        }

        /// <summary>
        /// interpolateTime runs from 0 to 1 after the interpolator is applied. The matrix path sets
        /// the delta and then pre-translates by From, so the net offset is From plus delta: with
        /// FromX 0, ToX 100 and time 0.25, the view is drawn 25 px to the right. The margin path
        /// truncates to int: FromX 10, ToX -20 and time 0.5 give a delta of -15 and a margin of -5.
        /// </summary>
        protected override void ApplyTransformation(float interpolateTime, Transformation t)
        {
            float deltaX = (ToX - FromX) * interpolateTime;
            float deltaY = (ToY - FromY) * interpolateTime;
            if (!TranslateViewByParams)
            {
                Matrix matrix = t.Matrix;
                matrix.SetTranslate(deltaX, deltaY);
                matrix.PreTranslate(FromX, FromY);
            }
            else
            {
                SetViewMargins((int)(FromX + deltaX), (int)(FromY + deltaY));
                this.animatedView.RequestLayout();
            }
        }

        /// <summary>
        /// The left margin gets the offset and the right margin its negation, so the horizontal
        /// margins add up to zero and the view shifts instead of being resized. The vertical offset
        /// goes to the bottom margin only. Parameters of any other layout type are left unchanged,
        /// so on that path the view does not move.
        /// </summary>
        private void SetViewMargins(int hMargins, int vMargins)
        {
            if (this.viewParams is RelativeLayout.LayoutParams)
            {
                ((RelativeLayout.LayoutParams)this.viewParams).LeftMargin = hMargins;
                ((RelativeLayout.LayoutParams)this.viewParams).RightMargin = -hMargins;
                ((RelativeLayout.LayoutParams)this.viewParams).BottomMargin = vMargins;
            }
            else if (this.viewParams is LinearLayout.LayoutParams)
            {
                ((LinearLayout.LayoutParams)this.viewParams).LeftMargin = hMargins;
                ((LinearLayout.LayoutParams)this.viewParams).RightMargin = -hMargins;
                ((LinearLayout.LayoutParams)this.viewParams).BottomMargin = vMargins;
            }
        }
    }
}
