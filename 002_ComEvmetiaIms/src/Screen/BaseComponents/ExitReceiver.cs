/*
 * Finishes the one activity given at construction whenever any broadcast reaches it. Which
 * broadcasts arrive depends on the filter used to register it.
 */
using Android.App;
using Android.Content;

namespace Com.Evmetia.Ims.Screen.BaseComponents
{
    public class ExitReceiver : BroadcastReceiver
    {
            private Activity _Activity;

            public ExitReceiver(Activity activity)
            {
                _Activity = activity;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                _Activity.Finish ();
            }
    }
}
