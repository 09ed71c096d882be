/*
 * A background thread that shows one toast about every 1750 milliseconds until the measured
 * elapsed time passes the given duration in milliseconds. An interrupt ends it early.
 */
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;

namespace Com.Evmetia.Ims.Screens.Widget
{
    public class ToastWorker : Thread
    {
        Toast _toast;
        long _duration;
        long _timeElapsed;

        public ToastWorker(Toast toast, long duration)
        {
            _toast = toast;
            _duration = duration;
        }

        public override void Run()
        {
            try
            {
                // Uses <=, so a duration of 0 still shows once. With a duration of 3000, it shows
                // at roughly 0 and 1750 ms, then stops when the elapsed time reaches about 3500.
                while (_timeElapsed <= _duration)
                {
                    long startTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

                    _toast.Show();
                    Thread.Sleep(1750);

                    _timeElapsed += DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - startTime;
                }
            }
            catch (InterruptedException)
            {}
        }
    }
}
