/*
 * Wakes the push transport when the PushManager alarm fires: a broadcast with ActionAlarm arrives
 * here and is passed straight to the application's OnWakeupAlarm.
 */
using Android.App;
using Android.Content;
using Com.Evmetia.Ims.Utilities.LoggerUtils;

namespace Com.Evmetia.Ims.Push
{
    [BroadcastReceiver]
    [IntentFilter(new[] { ActionAlarm },
        Priority = 1000,
        Categories = new[] { "android.intent.category.DEFAULT" })]
    class AlarmReceiver : BroadcastReceiver
    {
        private const string Tag = "AlarmReceiver";
        // PushManager builds its wake-up PendingIntent from this action string, so the two must
        // match.
        public const string ActionAlarm = "ActionAlarm";
        private readonly EvmeTiaLogger _logger;

        public AlarmReceiver()
        {
            _logger = EvmetiaLoggerFactory.CreateLogger(Tag);
        }

        // Requires the application context to be a EvmeTiaApplication; anything else throws a
        // NullReferenceException.
        public override void OnReceive(Context context, Intent intent)
        {
            (context.ApplicationContext as EvmeTiaApplication).OnWakeupAlarm();
        }

    }
}
