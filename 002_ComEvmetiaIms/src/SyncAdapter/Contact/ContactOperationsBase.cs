/*
 * Turns the shared _values buffer into content provider operations for the contacts Data table and
 * queues them on the subclass's BatchOperation. Insert and update are skipped when the buffer is
 * empty, while delete is queued regardless. Each kind has two builders, and the Cpo form, which
 * appends the caller_is_syncadapter query parameter, is picked when _isSyncOperation is set. The
 * first operation an instance queues through these helpers takes the yield flag, and the flag is
 * false after that.
 */
using System;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Text;
using Android.Util;

namespace Com.Evmetia.Ims.SyncAdapter.Contact
{
    abstract class ContactOperationsBase
    {
        #region Object members

        private const string TAG = "ContactOperationsBase";

		/// <summary>
		/// Scratch buffer reused by every call. Each subclass method clears and refills it before
		/// queuing, so one row's values don't leak into the next.
		/// </summary>
		protected ContentValues _values = new ContentValues();
		protected BatchOperation _batchOperation;
        protected bool _isYieldAllowed;
        protected bool _isSyncOperation;
        protected bool _isNewContact;
        /// <summary>
        /// Used only for existing contacts, where it is written into each inserted data row.
        /// </summary>
        protected long _rawContactId;


        #endregion


        #region Constructors

        protected ContactOperationsBase() {}

        #endregion

        #region Operations 

        public void AddInsertOp() {
            if (!EnsureOperationsExists()) {
                return;
            }

            Logger("AddInsertOp: _isNewContact=" + _isNewContact + " _isSyncOperation=" + _isSyncOperation + " _isYieldAllowed=" + _isYieldAllowed);

            // An existing contact gets its known raw contact id as a plain value.
            if (!_isNewContact) {
                _values.Put("raw_contact_id", _rawContactId);
            }
            ContentProviderOperation.Builder builder = _isSyncOperation ?
                NewInsertCpo(ContactsContract.Data.ContentUri, _isYieldAllowed) : 
                NewInsert(ContactsContract.Data.ContentUri, _isYieldAllowed);
            builder.WithValues(_values);

            if (_isNewContact) {
                // A new contact's row takes raw_contact_id from the result of batch operation 0.
                // That operation must be the raw contact insert queued by the ContactOperations
                // constructor on an otherwise empty batch.
                builder.WithValueBackReference("raw_contact_id", 0);
            }
            // Only the first operation queued here carries the yield point; every later row of
            // this contact is built with yield off.
            _isYieldAllowed = false;
            _batchOperation.Add(builder.Build());
        }

        /// <summary>
        /// Update with no selection; the uri must identify the exact row.
        /// </summary>
        public void AddUpdateOp(Android.Net.Uri uri) {
            if (!EnsureOperationsExists()) {
                return;
            }

            Logger("AddUpdateOp: uri=" + uri + " _isSyncOperation=" + _isSyncOperation + " _isYieldAllowed=" + _isYieldAllowed);

            ContentProviderOperation.Builder builder =  _isSyncOperation ?
                NewUpdateCpo(uri, _isYieldAllowed) : 
                NewUpdate(uri, _isYieldAllowed);
            builder.WithValues(_values);

            _isYieldAllowed = false;
            _batchOperation.Add(builder.Build());
        }

        /// <summary>
        /// A delete carries no values, so it is queued whatever _values holds.
        /// </summary>
        public void AddDeleteOp(Android.Net.Uri uri) {
            Logger("AddDeleteOp: uri=" + uri + " _isSyncOperation=" + _isSyncOperation + " _isYieldAllowed=" + _isYieldAllowed);

            ContentProviderOperation.Builder builder =  _isSyncOperation ? 
                NewDeleteCpo(uri, _isYieldAllowed) : 
                NewDelete(uri, _isYieldAllowed);
            
            _isYieldAllowed = false;
            _batchOperation.Add(builder.Build());
        }

        public static ContentProviderOperation.Builder NewInsertCpo(Android.Net.Uri uri, bool isYieldAllowed) {
            Logger("NewInsertCpo: uri=" + uri + " isYieldAllowed=" + isYieldAllowed);
            return ContentProviderOperation.NewInsert(AddCallerIsSyncAdapterParameter(uri))
                .WithYieldAllowed(isYieldAllowed);
        }

        public static ContentProviderOperation.Builder NewInsert(Android.Net.Uri uri, bool isYieldAllowed) {
            Logger("NewInsert: uri=" + uri + " isYieldAllowed=" + isYieldAllowed);
            return ContentProviderOperation.NewInsert(uri)
                .WithYieldAllowed(isYieldAllowed);
        }

        public static ContentProviderOperation.Builder NewUpdateCpo(Android.Net.Uri uri, bool isYieldAllowed) {
            Logger("NewUpdateCpo: uri=" + uri + " isYieldAllowed=" + isYieldAllowed);

            return ContentProviderOperation.NewUpdate(
                AddCallerIsSyncAdapterParameter(uri))
                .WithYieldAllowed(isYieldAllowed);
        }

        public static ContentProviderOperation.Builder NewUpdate(Android.Net.Uri uri, bool isYieldAllowed) {
            Logger("NewUpdate: uri=" + uri + " isYieldAllowed=" + isYieldAllowed);
            
			return ContentProviderOperation.NewUpdate(uri)
                .WithYieldAllowed(isYieldAllowed);
        }

        public static ContentProviderOperation.Builder NewDeleteCpo(Android.Net.Uri uri, bool isYieldAllowed) {
            Logger("NewDeleteCpo: uri=" + uri + " isYieldAllowed=" + isYieldAllowed);

            return ContentProviderOperation.NewDelete(
                AddCallerIsSyncAdapterParameter(uri))
                .WithYieldAllowed(isYieldAllowed);
        }

        public static ContentProviderOperation.Builder NewDelete(Android.Net.Uri uri, bool isYieldAllowed) {
            Logger("NewDelete: uri=" + uri + " isYieldAllowed=" + isYieldAllowed);

			return ContentProviderOperation.NewDelete(uri)
                .WithYieldAllowed(isYieldAllowed);
        }

        private static Android.Net.Uri AddCallerIsSyncAdapterParameter(Android.Net.Uri uri) {
            Logger("AddCallerIsSyncAdapterParameter uri=");

            return uri.BuildUpon()
                .AppendQueryParameter("caller_is_syncadapter", "true").Build();
        }

		/// <summary>
		/// True when the buffer holds at least one key; a key set to null still counts.
		/// </summary>
		private bool EnsureOperationsExists() {
			int size = _values.Size ();

            Logger("EnsureOperationsExists size=" + size);

			return size != 0;
		}

        #endregion

        private static void Logger(string message) {
            Android.Util.Log.Debug(TAG, message);
        }
    }
}
