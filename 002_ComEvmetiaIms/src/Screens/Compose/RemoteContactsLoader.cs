/*
 * Loads the results of a remote contact search for a search text fixed at construction. It lets
 * callers check by UserId whether a contact is among the loaded results.
 */
using Android.Content;
using Com.Evmetia.Ims.Screens.Util;
using Mono.EvmeTia.Core.BL.Models;
using System.Collections.Generic;
using System.Linq;

namespace Com.Evmetia.Ims.Screens.Compose
{
    public class RemoteContactsLoader : DataLoader<Contact>
    {
        public const int ID = 1774;
        public const string Tag = "RemoteContactsLoader";
        private string _searchText;

        public RemoteContactsLoader(Context context, string searchText) : base(context)
        {
            _searchText = searchText;
        }
        public bool HasContact(Contact contact)
        {
            return _data.Where(c=>c.UserId == contact.UserId).Count() > 0;
        }
        protected override IEnumerable<Contact> LoadQueryableInBackground()
        {
            // A null or empty text returns an empty list without a remote call, so a loader
            // created before any search shows nothing.
            if (string.IsNullOrEmpty(_searchText)){
                return new List<Contact>(0);
            }else{
                return EvmeTiaApplication.App.Core.Contact.FindContactsRemote(_searchText, true);
            }
        }
    }
}
