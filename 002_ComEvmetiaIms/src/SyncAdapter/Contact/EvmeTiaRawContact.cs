/*
 * Holds one raw contact read from the contacts provider; its values are set only through the two
 * factory methods, since every setter is private.
 */
using System.Collections.Generic;
using Android.Accounts;
using Android.Util;

namespace Com.Evmetia.Ims.SyncAdapter.Contact
{
    public class EvmeTiaRawContact
    {
        private const string TAG = "EvmeTiaRawContact";

        public string UserName { get; private set; }
        public IList<string> Phones { get; private set; }
        public string Email { get; private set; }
        public bool Deleted { get; private set; }
        public bool Dirty { get; private set; }
        public long ContactUserId { get; private set; }
        public long RawContactId { get; private set; }

        public static EvmeTiaRawContact CreateDeletedContact(long rawContactId)
        {
            return CreateContact(null, null, null, true, -1, rawContactId);
        }

        /// <summary>
        /// Every record is created with Dirty true, whatever the provider said.
        /// CreateDeletedContact passes a null name, phones and email and a user id of -1, so
        /// consumers must check Deleted before reading them.
        /// </summary>
        public static EvmeTiaRawContact CreateContact(string userName, IList<string> phones, string email, bool deleted, long contactUserId, long rawContactId)
        {
            return new EvmeTiaRawContact()
            {
                UserName = userName,
                Phones = phones,
                Email = email,
                Deleted = deleted,
                Dirty = true,
                ContactUserId = contactUserId,
                RawContactId = rawContactId,
            };
        }

        static void Logger(string message)
        {
            Log.Debug(TAG, message);
        }
    }
}
