/*
 * Loads the single Contact for the profile screen on a background thread through DataLoader.
 * Contact id 0 stands for the current user. For that id the constructor copies the user's details
 * from account settings into an in-memory Contact, and the background load simply returns it. Any
 * other id is looked up through the core contact service. The result list holds zero or one
 * contact.
 */
using System.Collections.Generic;
using Android.Content;
using Com.Evmetia.Ims.Screens.Util;
using Mono.EvmeTia.Core.BL.Models;

namespace Com.Evmetia.Ims.Screens.Profile
{
    public class ProfileLoader : DataLoader<Contact>
    {
        public const int ID = 7830;

        public const string Tag = "ProfileLoader";

        private int _contactId;

        private Contact _myContact;

        public ProfileLoader(Context context, int contactId) : base(context)
        {
            _contactId = contactId;

            // Account fields are read once, at construction. A settings change after this loader
            // is created is not reflected in its result.
            if (_contactId == 0)
            {
                _myContact = new Contact
                {
                    ID = 0,
                    UserId = EvmeTiaApplication.App.AccountSettings.UserId,
                    IconNameID = EvmeTiaApplication.App.AccountSettings.ImageId,
                    Name = EvmeTiaApplication.App.AccountSettings.UserName,
                    Email = EvmeTiaApplication.App.AccountSettings.Email,
                    Phone = EvmeTiaApplication.App.AccountSettings.Phone,
                    Status = EvmeTiaApplication.App.AccountSettings.UserStatus
                };
            }
        }

        protected override IEnumerable<Contact> LoadQueryableInBackground()
        {
            var list = new List<Contact>(1);

            if (_contactId == 0)
            {
                list.Add(_myContact);
            }
            else
            {
                var contact = EvmeTiaApplication.App.Core.Contact.GetContactById(_contactId);
                // An unknown id gives an empty list, so Count is 0 rather than the list holding a
                // null entry.
                if(contact != null)
                    list.Add(contact);
            }

            return list;
        }
    }
}
