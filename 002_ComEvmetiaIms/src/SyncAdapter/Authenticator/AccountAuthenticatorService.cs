/*
 * Bound Android service that exposes the app's account authenticator to the system account
 * manager, as declared by its intent filter and metadata. OnCreate builds one Authenticator, and
 * OnBind hands out that object's binder only for the authenticator action.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;

namespace Com.Evmetia.Ims.SyncAdapter.Authenticator
{
    [Service(Exported = true)]
    [IntentFilter(new[] { "android.accounts.AccountAuthenticator" })]
    [MetaData("android.accounts.AccountAuthenticator", Resource = "@xml/authenticator")]
    public class AccountAuthenticatorService : Service
    {
        private const string TAG = "AccountAuthenticatorService";

        // Created in OnCreate, which the system calls before OnBind.
        private Authenticator _authenticator;

        public override void OnCreate()
        {
            Logger("OnCreate");
            base.OnCreate();
            _authenticator = new Authenticator(ApplicationContext);
        }

        public override IBinder OnBind(Intent intent)
        {
            Logger("OnBind");
            // Any other action gets a null binder, so the service can be bound only as an
            // authenticator.
            if (intent.Action.Equals("android.accounts.AccountAuthenticator"))
            {
                Logger("OnBind: return authenticator binder");
                // Return an instance of AbstractAccountAuthenticator.            
                return _authenticator.IBinder;
            }
            return null;
        }

        public override void OnDestroy()
        {
            Logger("OnDestroy");
            base.OnDestroy();
        }

        private static void Logger(string message)
        {
            Log.Debug(TAG, message);
        }
    }
}
