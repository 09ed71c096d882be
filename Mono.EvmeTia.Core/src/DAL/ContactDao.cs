using System;
using System.Collections.Generic;
using System.Linq;
using LordaNix.Communication;
using LordaNix.Dto;
using Mono.EvmeTia.Core.BL.Models;

namespace Mono.EvmeTia.Core.DAL
{
    /// <summary>
    /// Data access for contacts; bulk changes run as single UPDATE or DELETE statements.
    /// </summary>
    public class ContactDao : BaseDao<Contact>, IContactsDao
    {
        public ContactDao(Dao dao)
            : base(dao)
        {
        }

        /// <summary>
        /// Roster contacts sorted by name; rows kept only as message authors (subscription None)
        /// are left out.
        /// </summary>
        public IEnumerable<Contact> GetContacts()
        {
            return Db.FindAll<Contact>(contact => contact.Subscription != (int)SubscriptionType.None)
                     .OrderBy(contact => contact.Name)
                     .ToList();
        }

        public void UpdateSyncDate(int contactId, DateTime syncDate)
        {
            Db.Execute("UPDATE Contact SET LastSyncTime = ? WHERE ID = ?", syncDate, contactId);
        }

        public void DeleteContactsBySubscription(SubscriptionType subscription)
        {
            Db.Execute("DELETE FROM Contact WHERE Subscription = ?", (int)subscription);
        }

        public void ResetAllContactStatuses(ShowTypes toStatus)
        {
            Db.Execute("UPDATE Contact SET Status = ?", (int)toStatus);
        }

        public void SetFavoriteStatus(int contactId, int favoriteStatus)
        {
            Db.Execute("UPDATE Contact SET Favorite = ? WHERE ID = ?", favoriteStatus, contactId);
        }
    }
}
