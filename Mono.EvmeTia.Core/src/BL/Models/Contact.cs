/*
 * SQLite model of a contact, indexed by name and user id. It has integer flags for blocked and
 * favorite, and a presence status whose getter depends on the subscription.
 */
using LordaNix.Communication;
using LordaNix.Dto;
using SQLite;
using System;

namespace Mono.EvmeTia.Core.BL.Models
{
    [Preserve(AllMembers = true)]
    public class Contact : BusinessEntityBase
    {
        /// <summary>
        /// Blocked and Favorite are plain ints compared against these pairs, and both pairs use 0
        /// and 1.
        /// </summary>
        public const int StatusUnblocked = 0;
        public const int StatusBlocked = 1;
        public const int StatusNormal = 0;
        public const int StatusFavorite = 1;

        // Contact name
        [Indexed]
        public string Name { get; set; }
        [Indexed]
        public long UserId { get; set; }
        public int Subscription { get; set; }

        private ShowTypes status;
        public ShowTypes Status { 
            get { 
                // Saved contacts (ID not 0) without a two-way subscription read as NotBoth, and
                // the getter overwrites the stored field. Unsaved contacts return whatever was
                // set.
                if (ID != 0 && Subscription != (int)SubscriptionType.Both)
                    status = ShowTypes.NotBoth;

                return status;
            }
            set { status = value; } 
        }

        public string Phone { get; set; }
        public string Email { get; set; }
        public int Blocked { get; set; }
        public int Favorite { get; set; }
        public int OwnerId { get; set; }
        public string IconNameID { get; set; } 

        public DateTime LastSyncTime { get; set; }

        public Contact()
        {
            Status = ShowTypes.Chat;
        }

        public Contact(string name) : this()
        {
            this.Name = name;
        }
    }
}
