/*
 * Runs a drawing callback on a worker thread, passing the progress as time divided by duration.
 * Time advances by 2 per loop, and the thread sleeps 2 ms each loop, so the duration is in
 * milliseconds. For example, a duration of 100 gives 51 calls at 0, 0.02, …, 1.0. DestroyWorker
 * ends the loop by clearing the callback and interrupting the sleep.
 */
using System;
using Java.Lang;

namespace Com.Evmetia.Ims.Screens.Authorization.LogoAnimation
{
    public class LogoAnimator : Java.Lang.Thread
    {
        public LogoAnimator(Action<float> drawingMethod, float duration)
        {
            this.DoDraw = drawingMethod;
            this._duration = duration;
        }

        public override void Run()
        {
            float time = 0;
            while (_duration >= time)
            {
                if (DoDraw == null)
                {
                    break;
                }
                DoDraw(time / _duration);
                time += STEP;
                try
                {
                    Thread.Sleep(STEP);
                }
                catch (Java.Lang.InterruptedException)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Clears the callback before interrupting, so the loop also stops if the thread is between
        /// sleeps when the interrupt arrives.
        /// </summary>
        public void DestroyWorker()
        {
            DoDraw = null;
            this.Interrupt();
        }

        private const int STEP = 2;
        private event Action<float> DoDraw;
        private float _duration;
    }
}
