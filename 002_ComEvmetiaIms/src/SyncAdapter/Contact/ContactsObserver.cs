/*
 * Receives change notifications for the contacts provider's data table on the shared sync-account
 * handler and only writes them to the debug log.
 */
using Android.Accounts;
using Android.Content;
using Android.Database;
using Android.Provider;
using Android.Util;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.SyncAdapter.Authenticator;

namespace Com.Evmetia.Ims.SyncAdapter.Contact
{
    public class ContactsObserver : ContentObserver
    {
        private const string TAG = "ContactsObserver";
        // Accessing application context from the thread. Not good practice but OK for now
        private Context _appContext;
        Account account;

        /// <summary>
        /// Because the pooled handler is passed to the base class, OnChange runs on the same thread
        /// that runs ContactSyncManager's posted work.
        /// </summary>
        public ContactsObserver() : base(HandlerPool.Instance.GetHandler(HandlerPool.Type.SyncAccount))
        {
            Logger("ContactsObserver created");
            _appContext = EvmeTiaApplication.App;
            account = Authenticator.Authenticator.GetAccount(_appContext);
        }

        public override void OnChange(bool selfChange)
        {
            base.OnChange(selfChange);
            Logger("OnChange: selfChange=" + selfChange);
        }

        static void Logger(string message)
        {
            Log.Debug(TAG, message);
        }
    }
}
