/*
 * Connects Google Cloud Messaging to the app's PushManager. The receiver declares the
 * registration, retry and receive intents and holds the sender IDs. PushSharp's base classes route
 * these intents to PushHandlerService, which forwards registrations, unregistrations and incoming
 * messages to EvmeTiaApplication.App.PushManager.
 */
using Android.App;
using Android.Content;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Utilities.LoggerUtils;
using PushSharp.Client;

namespace Com.Evmetia.Ims.Push
{
    /// <summary>
    /// ORDER.NoSorted. Receive messages and Manage registration state.
    /// </summary>
    [BroadcastReceiver(Permission = "com.google.android.c2dm.permission.SEND")]
    [IntentFilter(new[] {"com.google.android.c2dm.intent.REGISTRATION"}, Categories = new[] {"com.evmetia.ims"})]
    [IntentFilter(new[] {"com.google.android.gcm.intent.RETRY"}, Categories = new[] { "com.evmetia.ims" })]
	[IntentFilter(new[] {"com.google.android.c2dm.intent.RECEIVE"}, Categories = new[] { "com.evmetia.ims" })]
	public class PushHandlerBroadcastReceiver : PushHandlerBroadcastReceiverBase<PushHandlerService>
	{

        // This TAG is required by library fore some reason
        public const string TAG = "EvmeTia-GCM";

       /// <summary>
       /// Special Google ID. Should be in receiver, otherwise registration broken.
       /// </summary>
        public static string[] SENDER_IDS = new string[] {"YOUR_GCM_SENDER_ID"};
	}

    /// <summary>
    /// ORDER.NoSorted
    /// </summary>
    [Service]
	public class PushHandlerService : PushHandlerServiceBase
    {
        private static EvmeTiaLogger _logger = EvmetiaLoggerFactory.CreateLogger("PushHandlerService");

        /// <summary>
        /// Gives the base service the receiver's sender IDs, the same array that
        /// PushManager.Register uses.
        /// </summary>
        public PushHandlerService() : base(PushHandlerBroadcastReceiver.SENDER_IDS) { }

        /// <summary>
        /// Writes every extra as a key=value line for tracking, then chooses what to do from the
        /// CMD extra.
        /// </summary>
        protected override void OnMessage(Context context, Intent intent)
		{
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            if (intent != null && intent.Extras != null)
            {
                foreach (string key in intent.Extras.KeySet())
                {
                    strBuilder.AppendLine(key + "=" + intent.Extras.Get(key));
                }
            }

            string logMessage = $"GCM Message: {strBuilder}";
            EvmeTiaApplication.InsightsTrack(logMessage);

            string cmd = intent.GetStringExtra("CMD");
            // A CMD of RST or RST_FULL starts a token refresh, which unregisters and then
            // registers again. Any other message, including one with no CMD, goes to OnPushMessage
            // as the flattened text.
            if ("RST".Equals(cmd) || "RST_FULL".Equals(cmd))
            {
                EvmeTiaApplication.App.PushManager.OnTokenRefresh();
            }
            else
            {
                EvmeTiaApplication.App.PushManager.OnPushMessage(strBuilder.ToString());
            }
        }

        protected override void OnError(Context context, string errorId)
		{
		}

		protected override void OnRegistered(Context context, string registrationId)
		{
			EvmeTiaApplication.App.PushManager.OnRegister(registrationId);
		}

        /// <summary>
        /// PushManager answers an unregistration by registering again, which closes the refresh
        /// loop that an RST starts.
        /// </summary>
        protected override void OnUnRegistered (Context context, string registrationId)
		{
			EvmeTiaApplication.App.PushManager.OnUnregister(registrationId);
		}

	}
}
