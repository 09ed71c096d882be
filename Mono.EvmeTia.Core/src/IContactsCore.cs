/*
 * Splits contact management the same way as chats. IContactsPublicCore is exposed by IPublicCore.
 * IContactsCore, exposed by ICore, adds an AddContact overload that takes a whole Contact. Both
 * interfaces take a transport through ITransportCore and are disposable.
 */
using System.Collections.Generic;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Transport;

namespace Mono.EvmeTia.Core
{
    public interface IContactsCore : IContactsPublicCore, ITransportCore, System.IDisposable
    {
        /// <summary>
        /// Sits beside the public AddContact overloads, which take only a long user id, with or
        /// without a message.
        /// </summary>
        void AddContact          (Contact contact);
    }

    public interface IContactsPublicCore : ITransportCore, System.IDisposable
    {
        IEnumerable<Contact>        GetContacts                     ();
        /// <summary>
        /// Selects contacts by a list of int ids.
        /// </summary>
        IEnumerable<Contact>        GetContacts                     (IList<int> contactsIds);
        IEnumerable<Contact>        GetContactsRequiredSubscribtion ();
        /// <summary>
        /// excludeExisting travels with the search string.
        /// </summary>
        IEnumerable<Contact>        FindContactsRemote              (string request, bool excludeExisting);

        /// <summary>
        /// Contacts are looked up either by int ID or by long user id, and the two are different
        /// types.
        /// </summary>
        Contact                     GetContactById                  (int id);
        Contact                     GetContactByUserId              (long userId);

        void                        AddContact                      (long userId);
        void                        AddContact                      (long userId, string message);
        void                        RemoveContact                   (int contactId);
        void                        RemoveContactByUserId           (long userId);
        /// <summary>
        /// makeFavorite is a bool here, while IContactsDao.SetFavoriteStatus takes an int.
        /// </summary>
        void                        SetFavoriteStatus               (int contactId, bool makeFavorite);
        void                        UpdateContactAndNotify          (Contact contact);
        void                        AddContactFromGlobal            (Contact contact);

        /// <summary>
        /// IsContactsLoaded and DoPrepareToStart take no arguments.
        /// </summary>
        bool                        IsContactsLoaded                ();
        void                        DoPrepareToStart                ();
        void                        AddContactDEBUG                 (Contact contact);
    }
}
