/*
 * Builds the contacts provider operations for one app contact and queues them on a shared
 * BatchOperation. A new contact first queues a raw contact insert for the app's account, and each
 * later data row links to it by back reference; an existing contact writes its known raw contact
 * id into each row instead. Each method resets the shared _values buffer, fills it and hands it to
 * the base class to queue an insert, update or delete, then returns this so calls can be chained.
 * Nothing reaches the provider until the batch is executed.
 */
using System;
using System.IO;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.Provider;
using Android.Util;
using Com.Evmetia.Ims.Screens.Util;
using Mono.EvmeTia.Core.BL.Models;
using Org.Json;

namespace Com.Evmetia.Ims.SyncAdapter.Contact
{
    /// <summary>
    /// Class for managing contacts sync related operations
    /// </summary>
    class ContactOperations : ContactOperationsBase
    {
        #region Members 

        private const string TAG = "ContactOperations";

		#endregion

		#region Constructors

		/// <summary>
		/// ContactOperations constuctor.
		/// </summary>
		/// <param name="isYieldAllowed">
		/// The value for yield is allowed. If true temporary yields to allow ContentProvider
		/// applications, otherwise false.
		/// <see cref="System.Boolean"/>
		/// </param>
        public ContactOperations(BatchOperation batchOperation, string accountName, bool isYieldAllowed, bool isSyncOperation, bool isNewContact = true) {
            _batchOperation = batchOperation;
            _isYieldAllowed = isYieldAllowed;
            _isSyncOperation = isSyncOperation;
            _isNewContact = isNewContact;

            // An existing contact already has a raw contact row, so nothing is queued here and the
            // account name is ignored.
            if (!_isNewContact)
                return;

            _values.Put("account_name", accountName);
			_values.Put ("account_type", Authenticator.Authenticator.AccountType);
            // This raw contact insert must be operation 0 of the batch, because the base class
            // points every new-contact data row at result 0. It is always a yield point and always
            // carries the sync adapter flag.
            ContentProviderOperation.Builder builder = ContactOperationsBase.NewInsertCpo (ContactsContract.RawContacts.ContentUri, true).WithValues (_values);
            _batchOperation.Add(builder.Build());
        }

        /// <summary>
        /// For a contact that already has a raw contact. The chained constructor returns early
        /// without queuing anything, and the id set here is then written into each data row.
        /// </summary>
        public ContactOperations(BatchOperation batchOperation, bool isYieldAllowed, bool isSyncOperation, long rawContactId) 
            : this(batchOperation, null, isYieldAllowed, isSyncOperation, false) {
            _rawContactId = rawContactId;
            _isNewContact = false;
        }

        #endregion

        #region Public operations

        public ContactOperations AddName(String contactName) {
            Logger("AddName contactName" + contactName);

			_values.Clear();
            // A null or empty name queues nothing, yet _values is still cleared, so the chain goes
            // on with no row added.
            if (!string.IsNullOrEmpty(contactName)) {
                _values.Put("mimetype", "vnd.android.cursor.item/name");
                _values.Put("data1", contactName);
                AddInsertOp();
            }
            return this;
        }

        public ContactOperations AddEmail(string email) {
            Logger("AddEmail email" + email);

            _values.Clear();
            if (!string.IsNullOrEmpty(email)) {
                _values.Put("mimetype", "vnd.android.cursor.item/email_v2");
                _values.Put("data1", email);
                // data2 is the type column, and 0 is the custom type in the contacts provider.
                _values.Put("data2", 0);
                AddInsertOp();
            }
            return this;
        }

        public ContactOperations AddPhone(string phone) {
            Logger("AddPhone phone" + phone);

            _values.Clear();
            if (!string.IsNullOrEmpty(phone)) {
                _values.Put("mimetype", "vnd.android.cursor.item/phone_v2");
                _values.Put("data1", phone);
                _values.Put("data2", 0);
                AddInsertOp();
            }
            return this;
        }

		public ContactOperations AddEvmetiaSendMessageData(long userId) {
			Logger ("AddEvmetiaSendMessageData userId=" + userId);

			// This row is always queued, with the user id in Data1 and the localized label in
			// Data4. The stub activity reads the user id back from Data1 when the row is opened.
			_values.Clear ();
			_values.Put ("mimetype", "vnd.android.cursor.item/vnd.cryidsyncadapter.message");
            _values.Put(EvmetiaContactsContract.ContactUserIdData, userId);
			_values.Put (EvmetiaContactsContract.SendMessageData, EvmeTiaApplication.App.Resources.GetString (Resource.String.msg_send_message));

			AddInsertOp ();
			return this;
		}

		public ContactOperations AddEvmetiaViewProfileData(long userId) {
			Logger ("AddEvmetiaViewProfileData userId=" + userId);

			_values.Clear ();
			_values.Put ("mimetype", "vnd.android.cursor.item/vnd.cryidsyncadapter.profile");
            _values.Put(EvmetiaContactsContract.ContactUserIdData, userId);
            // SendMessageData and ViewProfileData name the same Data4 column, so the profile label
            // lands in Data4.
            _values.Put(EvmetiaContactsContract.SendMessageData, EvmeTiaApplication.App.Resources.GetString(Resource.String.msg_view_profile));

			AddInsertOp ();
			return this;
		}

        /// <summary>
        /// The photo row carries the user id, so AddAvatar finds it again for a new photo.
        /// </summary>
        public ContactOperations AddAvatar(long userId, string imageId) {
            Logger("AddAvatar userId=" + userId + " imageId=" + imageId);

            _values.Clear();
            _values.Put("mimetype", "vnd.android.cursor.item/photo");
            _values.Put(EvmetiaContactsContract.ContactUserIdData, userId);
            // If LoadAvatar returns null, the key still goes in with a null value. The buffer is
            // then not empty, so the photo row is queued without image bytes.
            _values.Put("data15", LoadAvatar(userId, imageId));
            AddInsertOp();
            return this;
        }

        public ContactOperations UpdateAvatar(Android.Net.Uri uri, long userId, string imageId) {
            Logger("UpdateAvatar uri=" + uri + " imageId=" + imageId);

            _values.Clear();
            // Changes only the photo bytes of the row at uri; as with AddAvatar, a null image
            // still queues the update.
            _values.Put("data15", LoadAvatar(userId, imageId));
            AddUpdateOp(uri);
            return this;
        }

        /// <summary>
        /// The user's photo as a thumbnail in PNG, loaded (or downloaded) by the image loader; null
        /// when it can't be had.
        /// </summary>
        private static byte[] LoadAvatar(long userId, string imageId) {
            var bitmap = EvmeTiaApplication.App.ImageLoader.LoadImage(ImageRequestBuilder.BigThumbnailRequest(userId, imageId).Build(), null, true);
            if (bitmap == null)
                return null;
            var stream = new MemoryStream();
            // PNG is lossless, so the quality argument of 100 does not change the bytes.
            bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
            return stream.ToArray();
        }

        public ContactOperations UpdateName(Android.Net.Uri uri, string previousContactName, string newContactName) {
            Logger("UpdateName uri=" + uri + " newContactName" + newContactName + " previousContactName=" + previousContactName);

            _values.Clear();
            // Skips the update when the new name is null, empty or equal to the old one. A null
            // previous name never matches, so any non-empty new name is written. Example: "Ann" to
            // "Ann" queues nothing, while "Ann" to "Anna" queues one update of data1.
            if (!string.IsNullOrEmpty(newContactName) && !newContactName.Equals(previousContactName)) {
                _values.Put("data1", newContactName);
                AddUpdateOp(uri);
            }
            return this;
        }

        public ContactOperations UpdateEmail(Android.Net.Uri uri, string previousEmail, string newEmail) {
            Logger("UpdateEmail uri=" + uri + " newEmail" + newEmail + " previousEmail=" + previousEmail);

            _values.Clear();
            // Same rule as UpdateName, applied to the email's data1.
            if (!string.IsNullOrEmpty(newEmail) && !newEmail.Equals(previousEmail)) {
                _values.Put("data1", newEmail);
                AddUpdateOp(uri);
            }
            return this;
        }

        public ContactOperations UpdatePhone(Android.Net.Uri uri, string previousPhone, string newPhone) {
            Logger("UpdatePhone uri=" + uri + " newPhone" + newPhone + " previousPhone=" + previousPhone);

            _values.Clear();
            if (!string.IsNullOrEmpty(newPhone) && !newPhone.Equals(previousPhone)) {
                _values.Put("data1", newPhone);
                AddUpdateOp(uri);
            }
            return this;
        }

		public ContactOperations DeleteEvmetiaSendMessageData(Android.Net.Uri uri) {
			Logger ("DeleteEvmetiaSendMessageData uri=" + uri);

			_values.Clear();
			// _values is cleared only so the next call starts empty; the delete removes whatever
			// row the uri names.
			AddDeleteOp(uri);
			return this;
		}

        public ContactOperations ClearDirtyFlag(Android.Net.Uri uri) {
            _values.Clear();
            // Queued through the same update path, so the uri carries the sync adapter flag only
            // when _isSyncOperation is set.
            _values.Put("dirty", 0);
            AddUpdateOp(uri);
            return this;
        }

        #endregion

        private static void Logger(string message) {
            Android.Util.Log.Debug(TAG, message);
        }
    }
}
