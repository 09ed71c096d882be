using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;

namespace Com.Evmetia.Ims.SyncAdapter
{
    /// <summary>
    /// Define a Service that returns an IBinder for the sync adapter class, allowing the sync adapter framework to call onPerformSync().
    /// </summary>
    [Service(Exported = true)]
    [IntentFilter(new[] { "android.content.SyncAdapter" })]
    [MetaData("android.content.SyncAdapter", Resource = "@xml/syncadapter")]
    [MetaData("android.provider.CONTACTS_STRUCTURE", Resource = "@xml/contacts")]
    public class AccountSyncService : Service
    {
        #region Object members
        // Log tag; Android log tags are limited in length on older releases, which this one fits.
        private const string TAG = "AccountSyncService";
        // Storage for an instance of the sync adapter
        private static readonly object sLocker = new object();
        // Shared across service instances so every bind hands out the same adapter binder.
        private static AccountSyncAdapter sSyncAdapter = null;
        #endregion

        #region Override methods

        public override void OnCreate() {
            Logger("OnCreate");

            base.OnCreate();

            // Create the sync adapter as a singleton.
            lock (sLocker) {
                Logger("OnCreate sSyncAdapter is null - " + (sSyncAdapter == null));
                if (sSyncAdapter == null) {
                    sSyncAdapter = new AccountSyncAdapter(ApplicationContext, true);
                }
            }
        }

        public override void OnDestroy() {
            Logger("OnDestroy");

            base.OnDestroy();
        }

        // Relies on OnCreate having run first, which Android guarantees before OnBind.
        public override IBinder OnBind(Intent intent) {
            Logger("OnBind");

            /*
			 * Get the object that allows external processes
			 * to call onPerformSync(). The object is created
			 * in the base class code when the SyncAdapter
			 * constructors call super()
			 */
            return sSyncAdapter.SyncAdapterBinder;
        }
        #endregion

        private static void Logger(string message) {
            Log.Debug(TAG, message);
        }
    }
}
