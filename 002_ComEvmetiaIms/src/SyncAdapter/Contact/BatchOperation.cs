/*
 * Collects content provider operations and applies them to the contacts provider as one batch.
 * Callers queue operations with Add and then call Execute, which returns the Uri of each applied
 * operation in queue order and empties the queue so it can be reused.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
namespace Com.Evmetia.Ims.SyncAdapter.Contact
{
    class BatchOperation
    {
        #region Object members

        private const string TAG = "BatchOperation";

        private IList<ContentProviderOperation> _operations;
        private ContentResolver _resolver;

        #endregion

        #region Constructors

        public BatchOperation(Context context) {
            _resolver = context.ContentResolver;
            _operations = new List<ContentProviderOperation>();
        }

        #endregion

        #region Operations

        public int Count {
            get { return _operations.Count; }
        }

        public void Add(ContentProviderOperation cpo) {
            Logger("Add");
            _operations.Add(cpo);
        }

        /// <summary>
        /// An empty queue returns an empty list without calling the provider. If the batch fails
        /// with one of the two caught exceptions, the failure is only logged and the list comes
        /// back empty.
        /// </summary>
        public IList<Android.Net.Uri> Execute() {
            Logger("Execute");

            List<Android.Net.Uri> results = new List<Android.Net.Uri>();

            if (_operations.Count == 0) {
                return results;
            }

            try {
                // Apply the operations
                ContentProviderResult[] result = _resolver.ApplyBatch("com.android.contacts", _operations);
                if (result != null && result.Length > 0) {
                    for(int i = 0 ; i < result.Length ; i ++) {
                        results.Add(result[i].Uri);
                    }
                }
            }
            catch (Android.Content.OperationApplicationException e) {
                Logger("storing contact data failed" + e.Message);
            }
            catch (Android.OS.RemoteException e) {
                Logger("storing contact data failed " + e.Message);
            }

            // Runs after a success or a caught failure, so a failed batch is dropped and not
            // retried; any other exception escapes before this line and leaves the queue filled.
            _operations.Clear();

            return results;
        }
        #endregion

		private static void Logger(string message) {
			Android.Util.Log.Debug (TAG, message);
		}


    }
}
