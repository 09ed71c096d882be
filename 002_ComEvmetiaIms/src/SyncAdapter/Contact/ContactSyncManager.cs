/*
 * Keeps the device's contacts provider and the server's copy of the phone book in step for the app
 * account, through a singleton whose provider writes run on one pooled sync handler.
 * SyncContactsBook reads every raw contact through GetRawContacts and GetRawContact, collects the
 * distinct phone numbers, and uploads them only when their hash differs from the one saved in
 * account settings. SyncContactsManually reschedules itself so that this upload repeats hourly
 * while the enable-sync preference is on. Turning the preference off posts RemovePhoneBook, which
 * clears the server list. AddContact, AddAvatar and UpdateContact post batched provider writes
 * keyed by the server user id, found through IsContactAlreadyInContactsBook, while
 * GetDirtyContacts and ClearDirtyFlag read and reset the provider's dirty and deleted marks.
 */
using System;
using System.Collections.Generic;
using Android.Accounts;
using Android.Content;
using Android.Database;
using Android.Net;
using Android.OS;
using Android.Provider;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.SyncAdapter.Authenticator;
using Com.Evmetia.Ims.Utilities.LoggerUtils;
using Com.Evmetia.Ims.Utilities.Network;
using Uri = Android.Net.Uri;

namespace Com.Evmetia.Ims.SyncAdapter.Contact
{
    public class ContactSyncManager
    {
        /// <summary>
        /// Used by SyncContactsManually for each recurring run; the first run after the preference
        /// is switched on uses 1000 ms instead.
        /// </summary>
        private const int ContactsSyncInterval = 60*60*1000; // 1 hour
        // Delay in ms to wait after a photo insert failed for a contact
        private const int ResyncPhotoDelay = 1000 * 2; // 2 seconds

        /// <summary>
        /// The caller_is_syncadapter=true parameter tells the contacts provider that the change
        /// comes from a sync adapter, so writes through these URIs do not set the dirty flag and
        /// deletes remove rows instead of only marking them deleted.
        /// </summary>
        public static readonly Uri RawContactContentUri = global::Android.Provider.ContactsContract.RawContacts.ContentUri.BuildUpon().AppendQueryParameter("caller_is_syncadapter", "true").Build();
        public static readonly Uri DataContentUri = Android.Provider.ContactsContract.Data.ContentUri.BuildUpon().AppendQueryParameter("caller_is_syncadapter", "true").Build();

        private readonly Context _appContext;
        private readonly Account _account;
        private readonly ContentResolver _resolver;
        /// <summary>
        /// Every operation this class posts runs on this one handler, so the posted provider reads
        /// and writes and the changes to _delayedPhotos happen one at a time, in post order.
        /// </summary>
        private readonly Handler _syncHandler;
        /// <summary>
        /// Created eagerly when the class is first touched, so EvmeTiaApplication.App and its
        /// account settings must already exist by then.
        /// </summary>
        private static ContactSyncManager _instance = new ContactSyncManager();

        public event Action<IList<Mono.EvmeTia.Core.BL.Models.Contact>> ContactsSyncFinished = delegate
        { };
        public static ContactSyncManager Instance { get { return _instance;  } }

        /// <summary>
        /// Starts true, and afterwards is true only while the last reported network state is Wi-Fi.
        /// </summary>
        private bool _isSyncEnabled = true;
        /// <summary>
        /// User ids whose avatar insert found no raw contact and was retried once; AddAvatar gives
        /// up on a second miss and drops the id once an insert for it succeeds.
        /// </summary>
        private readonly HashSet<long> _delayedPhotos;

        private EvmeTiaLogger _logger;

        /// <summary>
        /// Runs once, from the static initializer. Besides setting the fields, it subscribes to
        /// provider changes on the Data table and its descendants, to network-state changes and to
        /// account preference changes, so those callbacks can arrive as soon as Instance is first
        /// read.
        /// </summary>
        private ContactSyncManager()
        {
            _logger = EvmetiaLoggerFactory.CreateLogger("ContactSyncManager");
            _appContext = EvmeTiaApplication.App;
            _account = Authenticator.Authenticator.GetAccount(_appContext);
            _resolver = _appContext.ContentResolver;
            _syncHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.SyncAccount);
            _delayedPhotos = new HashSet<long>();
            // Observe Android contact provider. If change detected, start sync account
            _appContext.ContentResolver.RegisterContentObserver(global::Android.Provider.ContactsContract.Data.ContentUri, true, new ContactsObserver());
            NetworkState.Instance.NetworkStateChange += OnNetworkStateChange;
            // Listen for SharedPreference changed
            EvmeTiaApplication.App.AccountSettings.SharedPreferenceChange += OnSharedPreferenceChange;
        }

        /// <summary>
        /// Example: a Mobile or NoConnectivity event sets _isSyncEnabled to false; a WiFi event
        /// sets it back to true.
        /// </summary>
        private void OnNetworkStateChange(NetworkState.State state)
        {
            _logger.D("OnNetworkStateChange: state=" + state);
            _isSyncEnabled = state == NetworkState.State.WiFi;
        }

        /// <summary>
        /// Runs on the caller's thread. It returns null when raw contacts cannot be read, none
        /// exist, or none has a phone number, and an empty list otherwise. Numbers are deduplicated
        /// only by exact string, so "+15551" and "15551" count as two. If the book is unchanged
        /// since the last upload, the hash matches the stored one and nothing is sent.
        /// </summary>
        public IList<Mono.EvmeTia.Core.BL.Models.Contact> SyncContactsBook()
        {
            // Get all rawContactId
            IList<EvmeTiaRawContact> rawContacts = GetRawContacts();
            // GetRawContacts also returns null when the provider has no raw contacts, so an empty
            // book is logged here as a read error.
            if (rawContacts == null)
            {
                _logger.D("SyncContactsBook: read contacts error");
                return null;    
            }

            _logger.D("SyncContactsBook: rawContacts.Count=" + rawContacts.Count);
            if (rawContacts.Count == 0)
            {
                return null;
            }
            // Get all phones
            HashSet<string> phoneNumbers = new HashSet<string>();
            foreach (EvmeTiaRawContact rawContact in rawContacts)
            {
                AddRange(phoneNumbers, rawContact.Phones);
            }
            _logger.D("SyncContactsBook: phoneNumbers.Count=" + phoneNumbers.Count);
            if (phoneNumbers.Count == 0)
            {
                return null;
            }
            // Calculate hash
            var newHash = CalculateHash(phoneNumbers);
            // The stored hash is saved before the upload, and the server receives the whole
            // deduplicated number set rather than a difference.
            if (newHash != EvmeTiaApplication.App.AccountSettings.ContactsHashCode)
            {
                _logger.D("SyncContactsBook: contacts book changed");
                EvmeTiaApplication.App.AccountSettings.ContactsHashCode = newHash;
                EvmeTiaApplication.App.Core.Account.SendContactsBook(new List<string>(phoneNumbers));
            }
            return new List<Mono.EvmeTia.Core.BL.Models.Contact>();
        }

        /// <summary>
        /// Null phone lists, such as those on deleted-contact records, are skipped, and numbers
        /// shared between contacts collapse in the set.
        /// </summary>
        private void AddRange(HashSet<string> set, IList<string> numbers)
        {
            if (numbers == null)
            {
                return;
            }

            foreach (string number in numbers)
            {
                set.Add(number);
            }
        }

        /// <summary>
        /// Folds each number's string hash into an accumulator seeded with 1 by XOR. Each value is
        /// shifted left by a position that grows by one per number and wraps to 0 after 31, so the
        /// same numbers can give a different value if the set enumerates them in another order.
        /// Only equality with the stored ContactsHashCode is ever used.
        /// </summary>
        private int CalculateHash(HashSet<string> phoneNumbers)
        {
            int shift = 0;
            int hash = 1;
            foreach (string phoneNumber in phoneNumbers)
            {
                hash ^= (phoneNumber.GetHashCode() << shift) | (phoneNumber.GetHashCode() >> (32 - shift) & ( 1 << (shift - 1)));
                shift = (shift + 1) % 32;
            }
            return hash;
        }

        /// <summary>
        /// Runs the sync after 1000 ms when withDelay is false, otherwise after
        /// ContactsSyncInterval, and then posts itself with withDelay true, which gives a loop
        /// repeating about hourly. Each run checks EnableContactBookSync first; when the preference
        /// is off it returns without rescheduling, and that ends the loop. Each call made while the
        /// preference is on starts its own chain, so two calls give two hourly cycles.
        /// </summary>
        public void SyncContactsManually(bool withDelay = true)
        {
            _syncHandler.PostDelayed(() =>
            {
                _logger.D("Contacts Sync Started: EnableContactBookSync=" + EvmeTiaApplication.App.AccountSettings.EnableContactBookSync + " _isSyncEnabled=" + _isSyncEnabled);
                if (!EvmeTiaApplication.App.AccountSettings.EnableContactBookSync)
                {
                    return;
                }
                SyncContactsBook();

                // Schedule an attempt to commit the next contact sync.
                _syncHandler.Post(() => 
                {
                    SyncContactsManually(true);
                }); 

            }, withDelay ? ContactsSyncInterval : 1000);
        }

        /// <summary>
        /// Only logs the current SharePersonalInfo value; OnSharedPreferenceChange calls it when
        /// that preference changes.
        /// </summary>
        public void HandlerSharePersonalInfo()
        {
            _logger.D("HandlerSharePersonalInfo: enabled=" + EvmeTiaApplication.App.AccountSettings.SharePersonalInfo);
        }

        // It's the only way to get Contact Id
        public IList<EvmeTiaRawContact> GetRawContacts()
        {
            _logger.D("GetRawContacts");
            var contactList = new List<EvmeTiaRawContact>();

            // Queries only the _id column of every raw contact the provider returns, with no
            // account filter, then issues one Data query per id through GetRawContact, so cost
            // grows with the number of raw contacts. Raw contacts without data rows are left out.
            var c = _resolver.Query(RawContactContentUri, ContactsQuery.ProjectionId, null, null, null);
            bool error = false;
            try
            {
                // An empty result returns null, not an empty list.
                if (!c.MoveToFirst())
                {
                    c.Close();
                    return null;
                }

                do
                {
                    var rawContactId = c.GetLong(ContactsQuery.RawContactIdColumn);
                    var rawContact = GetRawContact(rawContactId);
                    if (rawContact != null)
                    {
                        contactList.Add(rawContact);
                    }
                } while (c.MoveToNext());
            }
            catch (Java.Lang.ArrayIndexOutOfBoundsException)
            {
                // Bug with getting SourceId on some devices. Work around
                error = true;
            }
            finally
            {
                if(c != null)
                    c.Close();
            }

            // The device-specific ArrayIndexOutOfBoundsException caught while walking the outer
            // cursor discards everything collected so far.
            if (error)
            {
                return null;
            }

            return contactList;
        }

        /// <summary>
        /// Selects raw contacts whose dirty flag is 1 and whose account type and name are this
        /// app's. An empty result gives an empty list, not null.
        /// </summary>
        public IList<EvmeTiaRawContact> GetDirtyContacts()
        {
            _logger.D("GetDirtyContacts");
            var contactList = new List<EvmeTiaRawContact>();
            // Find dirty contacts
            var c = _resolver.Query(RawContactContentUri, ContactsQuery.Projection, ContactsQuery.SelectionDirtyContacts, new string[] { _account.Name }, null);
            try
            {
                while(c.MoveToNext())
                {
                    var rawContactId = c.GetLong(ContactsQuery.RawContactIdColumn);
                    var serverId = c.GetLong(ContactsQuery.ServerIdColumn);
                    var dirty = c.GetString(ContactsQuery.DirtyColumn) == "1";
                    var deleted = c.GetString(ContactsQuery.DeletedColumn) == "1";
                    var version = c.GetLong(ContactsQuery.VertionColumn);
                    _logger.D("Dirty Contact: " + rawContactId);
                    _logger.D("Contact Version: " + version);

                    // Deleted is checked first, so a row that is both dirty and deleted becomes a
                    // record carrying only its raw contact id; other rows are read in full through
                    // GetRawContact.
                    if(deleted)
                    {
                        _logger.D("Contact is marked for deletion");
                        contactList.Add(EvmeTiaRawContact.CreateDeletedContact(rawContactId));
                    }
                    else if(dirty)
                    {
                        var rawContact = GetRawContact(rawContactId);
                        // GetRawContact returns null when the raw contact has no data rows, and
                        // then the contact is skipped.
                        if (rawContact == null)
                        {
                            continue;
                        }
                        _logger.D("Contact Name: " + rawContact.UserName);
                        contactList.Add(rawContact);
                    }
                }
            }
            finally
            {
                if (c != null)
                    c.Close();
            }

            return contactList;
        }

        /// <summary>
        /// Reads every data row of one raw contact and sorts it by mimetype. For name, email and
        /// user id a later row overwrites an earlier one, so two email rows keep the second, while
        /// phone rows accumulate in order. Unrecognised mimetypes are ignored. Returns null when
        /// the contact has no data rows or the device exception is caught.
        /// </summary>
        private EvmeTiaRawContact GetRawContact(long rawContactId)
        {
            string userName = null;
            IList<string> phones = new List<string>();
            string email = null;
            // Stays -1 when no app-specific row exists; IsContactAlreadyInContactsBook uses the
            // same value for "not found".
            long contactUserId = -1;

            var c =_resolver.Query(DataContentUri, DataQuery.Projection, DataQuery.Selection, new[] {rawContactId.ToString()}, null);
            
            if(!c.MoveToFirst())
            {
                c.Close();
                return null;
            }

            bool error = false;
            try
            {
                do
                {
                    var dataId = c.GetLong(DataQuery.IdColumn);
                    var mime = c.GetString(DataQuery.MimetypeColumn);
                    var dataUri = Android.Content.ContentUris.WithAppendedId(global::Android.Provider.ContactsContract.Data.ContentUri, dataId);

                    if (mime.Equals("vnd.android.cursor.item/name"))
                    {
                        userName = c.GetString(DataQuery.UserNameColumn);
                    }
                    else if (mime.Equals("vnd.android.cursor.item/phone_v2"))
                    {
                        phones.Add(c.GetString(DataQuery.PhoneNumberColumn));
                    }
                    else if (mime.Equals("vnd.android.cursor.item/email_v2"))
                    {
                        email = c.GetString(DataQuery.EmailColumn);
                    }
                    else if(mime.StartsWith("vnd.android.cursor.item/vnd.cryidsyncadapter", StringComparison.Ordinal))
                    {
                        contactUserId = c.GetLong(DataQuery.ContactUserIdColumn);
                    }
                } while (c.MoveToNext());
            }
            catch (Java.Lang.ArrayIndexOutOfBoundsException)
            {
                // Bug with getting SourceId on some devices. Work around
                error = true;
            }
            finally
            {
                c.Close();
            }
            // CreateContact marks the result Dirty whatever the provider's flag says.
            return error ? null : EvmeTiaRawContact.CreateContact(userName, phones, email, false, contactUserId, rawContactId);
        }

        // Set all contacts dirty to false. 
        public void ClearDirtyFlag(IList<EvmeTiaRawContact> dirtyContacts)
        {
            _logger.D("ClearDirtyFlag: dirtyContacts.Count=" + dirtyContacts.Count);

            // All operations go into one batch that is executed once at the end. Deleted records
            // get a delete operation on their raw contact's URI. Every other record gets its dirty
            // flag reset, since CreateContact always sets Dirty.
            BatchOperation batch = new BatchOperation(_appContext);
            foreach (EvmeTiaRawContact dirtyContact in dirtyContacts)
            {
                if(dirtyContact.Deleted)
                {
                    _logger.D("ClearDirtyFlag: Delete contact: userId=" + dirtyContact.ContactUserId
                        + " rawContactId=" + dirtyContact.RawContactId);
                    batch.Add(ContactOperationsBase.NewDeleteCpo(global::Android.Content.ContentUris.WithAppendedId(global::Android.Provider.ContactsContract.RawContacts.ContentUri, dirtyContact.RawContactId), true).Build());
                }
                else if(dirtyContact.Dirty)
                {
                    _logger.D("ClearDirtyFlag: Clear dirty flag: userId=" + dirtyContact.ContactUserId
                        + " rawContactId=" + dirtyContact.RawContactId);

                    var contact = EvmeTiaApplication.App.Core.Contact.GetContactByUserId(dirtyContact.ContactUserId);
                    ContactOperations ops = new ContactOperations(batch, true, true, dirtyContact.RawContactId);
                    var rawContactUri = global::Android.Content.ContentUris.WithAppendedId(global::Android.Provider.ContactsContract.RawContacts.ContentUri, dirtyContact.RawContactId);
                    ops.ClearDirtyFlag(rawContactUri);
                }
            }
            batch.Execute();
        }

        /// <summary>
        /// The work runs later on the sync handler, so the caller returns before the insert, and a
        /// null contact is only logged there. Nothing is written when a data row with this user id
        /// already exists; otherwise one batch adds name, email, phone and two app-specific rows
        /// keyed by the user id, under the app account name.
        /// </summary>
        public void AddContact(Mono.EvmeTia.Core.BL.Models.Contact contact)
        {
            // Post sync handler. All operations should be serialized
            _syncHandler.Post(() =>
            {
                if(contact == null)
                {
                    _logger.D("AddContact contact is null - return");
                    return;
                }

                long userId = contact.UserId;
                _logger.D("AddContact contact.UserId=" + userId);
                // The check and the insert run inside the same handler callback, and the other
                // writers here post to the same handler, so two AddContact calls for one user id
                // do not both insert.
                var rawContactId = IsContactAlreadyInContactsBook(userId);
                if (rawContactId != -1)
                {
                    return;
                }
                
                BatchOperation batch = new BatchOperation(_appContext);
                ContactOperations contactOp = new ContactOperations(batch, _account.Name, true, true, true);
                contactOp.AddName(contact.Name)
                         .AddEmail(contact.Email)
                         .AddPhone(contact.Phone)
                         .AddEvmetiaSendMessageData(userId)
                         .AddEvmetiaViewProfileData(userId);
                batch.Execute();
            });
        }

        /// <summary>
        /// There are three outcomes: an existing photo row for the user id is updated; otherwise a
        /// photo is inserted if the user's raw contact exists; otherwise the call is retried once
        /// after ResyncPhotoDelay. Example: the avatar for user 7 arrives before its contact, so
        /// the first run posts a retry and records 7. If the contact is added within 2 s, the retry
        /// inserts the photo and removes 7; if not, the retry logs and stops.
        /// </summary>
        public void AddAvatar(long userId, string imageId)
        {
            // Post sync handler. All operations should be serialized.
            _syncHandler.Post(() =>
            {
                ICursor c = null;
                try
                {
                    _logger.D("AddAvatar userId" + userId + " imageId=" + imageId);
                    c = _appContext.ContentResolver.Query(DataContentUri, null, EvmetiaContactsContract.ContactUserIdData + "=? AND mimetype=?", new string[] { userId.ToString(), "vnd.android.cursor.item/photo" }, null);
                    BatchOperation batch = new BatchOperation(_appContext);
                    if (c.MoveToFirst())
                    {
                        _logger.D("AddAvatar: contact id=" + userId + " exist - update photo");
                        long photoId = c.GetLong(c.GetColumnIndex("_id"));
                        var photoUri = global::Android.Content.ContentUris.WithAppendedId(DataContentUri, photoId);
                        // The raw contact id for the update comes from the matched photo row
                        // itself.
                        ContactOperations contactOp = new ContactOperations(batch, true, true, c.GetLong(c.GetColumnIndex("raw_contact_id")));
                        contactOp.UpdateAvatar(photoUri, userId, imageId);
                    }
                    else
                    {
                        var rawContactId = IsContactAlreadyInContactsBook(userId);
                        _logger.D("AddAvatar: contact id=" + userId + " exist - insert photo");
                        _logger.D("AddAvatar: rawContactId=" + rawContactId);
                        if (rawContactId != -1)
                        {
                            ContactOperations contactOp = new ContactOperations(batch, true, true, rawContactId);
                            contactOp.AddAvatar(userId, imageId);
                            _delayedPhotos.Remove(userId);
                        }
                        else
                        {
                            _logger.D("AddAvatar: No contact");
                            // An id left in the set makes later calls for that user, made while
                            // its contact is still missing, return without posting another retry.
                            if (_delayedPhotos.Contains(userId))
                            {
                                _logger.D("AddAvatar: error no contacts found userId=" + userId + " imageId=" + imageId);
                                return;
                            }

                            // There is no Contact for that nick but as there is a high probability to get a new contact which
                            // owns this photo we store it temporary and insert it later
                            // This is needed if the photo info came before the contact insert
                            // If we don't do this the new contact will have no photo
                            _syncHandler.PostDelayed(() => { AddAvatar(userId, imageId); }, ResyncPhotoDelay);
                            _delayedPhotos.Add(userId);
                            return;
                        }
                    }
                    // Reached only on the update or insert path; the early returns above leave the
                    // batch unexecuted, while finally still closes the cursor.
                    batch.Execute();
                }
                finally
                {
                    c.Close();
                }
            });
        }

        /// <summary>
        /// Only rewrites data rows that already exist: each name, email and phone row of the user's
        /// raw contact has its old value and the new one passed to ContactOperations. A missing
        /// email or phone row is not created, and two phone rows would both receive contact.Phone.
        /// Nothing happens when no raw contact carries this user id.
        /// </summary>
        public void UpdateContact(Mono.EvmeTia.Core.BL.Models.Contact contact)
        {
            // Post sync handler. All operations should be serialized
            _syncHandler.Post(() =>
            {
                ICursor c = null;
                try
                {
                    _logger.D("UpdateContact userId" + contact.UserId);
                    var rawContactId = IsContactAlreadyInContactsBook(contact.UserId);
                    if (rawContactId == -1)
                    {
                        _logger.D("UpdateContact userId" + contact.UserId + " no such contact");
                        return;
                    }
                    // All data rows of the raw contact are fetched with a null projection, so
                    // columns are found by name rather than by DataQuery indexes.
                    c = _appContext.ContentResolver.Query(DataContentUri, null, "raw_contact_id=?", new string[] { rawContactId.ToString() }, null);
                    BatchOperation batch = new BatchOperation(_appContext);
                    ContactOperations contactOp = new ContactOperations(batch, true, true, rawContactId);
                    while (c.MoveToNext())
                    {
                        long id = c.GetLong(c.GetColumnIndex("_id"));
                        string mimetype = c.GetString(c.GetColumnIndex("mimetype"));
                        var dataUri = global::Android.Content.ContentUris.WithAppendedId(DataContentUri, id);
                        if (mimetype.Equals("vnd.android.cursor.item/name"))
                        {
                            _logger.D("UpdateContact request update name: " + contact.Name);
                            contactOp.UpdateName(dataUri, c.GetString(c.GetColumnIndex("display_name")), contact.Name);
                        }
                        else if (mimetype.Equals("vnd.android.cursor.item/email_v2"))
                        {
                            _logger.D("UpdateContact request update email: " + contact.Email);
                            contactOp.UpdateEmail(dataUri, c.GetString(c.GetColumnIndex("data1")), contact.Email);
                        }
                        else if (mimetype.Equals("vnd.android.cursor.item/phone_v2"))
                        {
                            _logger.D("UpdateContact request update phone: " + contact.Phone);
                            contactOp.UpdatePhone(dataUri, c.GetString(c.GetColumnIndex("data1")), contact.Phone);
                        }
                    }
                    batch.Execute();
                }
                finally
                {
                    if (c != null)
                        c.Close();
                }
            });
        }

        /// <summary>
        /// Returns raw_contact_id of the first data row whose user-id column equals userId, or -1
        /// when none matches; callers treat -1 as absent.
        /// </summary>
        private long IsContactAlreadyInContactsBook(long userId)
        {
            var c = _appContext.ContentResolver.Query(DataContentUri, null, EvmetiaContactsContract.ContactUserIdData + "=?", new string[] { userId.ToString() }, null);
            long rawContactId = -1;
            try
            {
                if (c.MoveToFirst())
                {
                    _logger.D("CheckIfContactAlreadyInContactsBook: contact id=" + userId + " already exist");
                    rawContactId = c.GetLong(c.GetColumnIndex("raw_contact_id"));
                }
            }
            finally
            {
                c.Close();
            }
            return rawContactId;
        }

        /// <summary>
        /// Turning contact sync on starts a sync after 1000 ms, followed by the hourly loop, and
        /// asks the handler to drop a pending RemovePhoneBook. Turning it off posts RemovePhoneBook
        /// after 5000 ms, and a running loop ends on its next run because it rechecks the
        /// preference.
        /// </summary>
        private void OnSharedPreferenceChange(string key, Java.Lang.Object obj)
        {
            if("enable_contact_book_sync_key".Equals(key))
            {
                if(EvmeTiaApplication.App.AccountSettings.EnableContactBookSync)
                {
                    // Perform sync
                    SyncContactsManually(false);
                    _syncHandler.RemoveCallbacks(RemovePhoneBook);
                }
                else
                {
                    // remove contacts and phone book from server
                    _syncHandler.RemoveCallbacks(() => { SyncContactsManually(true);});
                    _syncHandler.PostDelayed(RemovePhoneBook, 5000);
                }
            }
            else if("share_personal_info_key".Equals(key))
            {
                // handle share personal info
                HandlerSharePersonalInfo();
            }
        }

        /// <summary>
        /// Sends an empty number list and resets the stored hash to 0, so the next sync after
        /// re-enabling uploads the full book again unless its hash happens to be 0.
        /// </summary>
        private void RemovePhoneBook()
        {
            _logger.D("SyncContactsBook: remove contacts book from server");
            EvmeTiaApplication.App.AccountSettings.ContactsHashCode = 0;
            EvmeTiaApplication.App.Core.Account.SendContactsBook(new List<string>());
        }

        /// <summary>
        /// Column indexes must follow the order of Projection, because GetDirtyContacts reads by
        /// these indexes. GetRawContacts relies on _id also being index 0 of ProjectionId.
        /// </summary>
        static class ContactsQuery
        {
            public static readonly int RawContactIdColumn = 0;
            public static readonly int ServerIdColumn = 1;
            public static readonly int DirtyColumn = 2;
            public static readonly int DeletedColumn = 3;
            public static readonly int VertionColumn = 4;

            public static readonly string[] Projection = new string[]{ "_id",
                "sourceid", "dirty", "deleted", "version"};
            public static readonly string[] ProjectionId = new string[] { "_id" };

            /// <summary>
            /// The account type is written into the SQL text, while the account name is bound as
            /// the single ? argument supplied by GetDirtyContacts.
            /// </summary>
            public static readonly String SelectionDirtyContacts = "dirty=1 AND " +
                "account_type='" + Authenticator.Authenticator.AccountType + "'" + " AND " + "account_name" +
                    "=?";
        }

        // data table
        static class DataQuery
        {
            /// <summary>
            /// These indexes mirror the order of Projection below, so changing one requires
            /// changing the other.
            /// </summary>
            public static readonly int IdColumn = 0;
            public static readonly int MimetypeColumn = 1;
            public static readonly int Data1Column = 2;
            public static readonly int Data2Column = 3;
            public static readonly int Data3Column = 4;
            public static readonly int Data4Column = 5;
            public static readonly int Data15Column = 6;

            public static readonly string[] Projection = new string[]
            {
                "_id", "mimetype",
                "data1", "data2",
                "data3", "data4",
                "data15"
            };

            /// <summary>
            /// Several aliases share data1 because the provider's generic data columns change
            /// meaning with the row's mimetype: data1 holds the name for name rows, the number for
            /// phone rows, the address for email rows and the user id for app rows.
            /// </summary>
            public static readonly Int32 UserNameColumn = Data1Column;
            public static readonly Int32 PhoneNumberColumn = Data1Column;
            public static readonly Int32 PhoneTypeColumn = Data2Column;
            public static readonly Int32 EmailColumn = Data1Column;
            public static readonly Int32 EmailTypeColumn = Data2Column;
            public static readonly Int32 ContactUserIdColumn = Data1Column; 
            public static readonly Int32 AvatarImageColumn = Data15Column;

            /// <summary>
            /// Bound to a single raw contact id by GetRawContact.
            /// </summary>
            public static readonly string Selection = "raw_contact_id=?";
        }

    }
}
