/*
 * Repeats a toast for a caller-chosen duration by running it on a ToastWorker thread. The static
 * field holds one worker, and starting a new one interrupts the previous worker.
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
 
namespace Com.Evmetia.Ims.Screens.Widget 
{
    public class NotificationToast
    {
        static ToastWorker _worker;

        public static void Show(Toast toast, long duration)
        {
            StopShowing();
            // Each repeat uses the short length, and the worker keeps re-showing it to cover the
            // whole duration.
            toast.Duration = ToastLength.Short;

            _worker = new ToastWorker(toast, duration);
            _worker.Start();
        }

        public static void StopShowing()
        {
            // Interrupt breaks the worker out of its sleep with InterruptedException, which Run
            // catches, ending the loop.
            if (_worker != null && _worker.IsAlive)
                _worker.Interrupt();
        }
    }
}
