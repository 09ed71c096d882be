/*
 * Keeps the locally stored contact list in step with presence, roster and connection events from a
 * P2P transport client, and turns user actions into queued subscribe and unsubscribe requests.
 * RegisterTransport attaches three client handlers and UnregisterTransport detaches them, and the
 * handlers route into the same save-then-publish methods that outside callers use. Most changes
 * are written to the Dao contact store first and then announced on the EventBus as a change,
 * status or subscribe event. Status changes also drive file-transfer and undelivered-message
 * checks and, when enabled in config, a background chat and message sync. Outgoing requests go
 * through the core's secure transport queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using LordaNix.Communication;
using LordaNix.Cry;
using LordaNix.Dto;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Queue;
using Mono.EvmeTia.Core.BL.Transport;
using Mono.EvmeTia.Core.DAL;

namespace Mono.EvmeTia.Core.BL.Managers
{
	internal class ContactManager : IContactsCore, IContactsPublicCore, ITransportCore, IDisposable
    {
        private ICore _core;
        private Dao _dao;
        private CryTransport _transport;

        public ContactManager(ICore core, Dao dao)
        {
            _core = core;
            _dao = dao;
        }

		/// <summary>
		/// Must run before UnregisterTransport, which reads _transport.Client without a null check;
		/// while no transport is set, FindContactsRemote returns an empty list and IsContactsLoaded
		/// returns false.
		/// </summary>
		public void RegisterTransport(CryTransport transport)
		{
			_transport = transport;
            _transport.Client.OnPresence += OnClientOnOnPresence;
            _transport.Client.OnRosterItem += ClientOnOnRosterItem;
			_transport.Client.NodeStatusChange += OnNodeStatusChange;
		}

        public void UnregisterTransport()
        {
            _transport.Client.OnPresence -= OnClientOnOnPresence;
            _transport.Client.OnRosterItem -= ClientOnOnRosterItem;
            _transport.Client.NodeStatusChange -= OnNodeStatusChange;
			_transport = null;
		}

        private void OnClientOnOnPresence(TransMsg<Presence> transMsg)
        {
            Presence p = transMsg.WrapMessage;
            
            // ConnectionLost and Unsubscribed both take the contact offline; presence types not
            // listed here are ignored.
            switch (p.Type)
            {
                case Presence.Types.ConnectionLost:
                case Presence.Types.Unsubscribed:
                    ChangeContactStatus(p.From, ShowTypes.Unavailable);
                    break;
                case Presence.Types.Available:
                    ChangeContactStatus(p.From, p.Show);
                    break;
                case Presence.Types.Subscribe:
                    HandleSubscribeContact(p.From, p.Username);
                    break;
                case Presence.Types.Subscribed:
                    HandleSubscribedContact(p.From, p.Show);
                    break;
            }
        }

		private void ClientOnOnRosterItem(RosterItemTO item)
        {
            var contact = GetContactByUserId(item.UserId);
            // A roster item with subscription None means the contact left the roster, so it is
            // deleted along with its chat rather than saved.
            if (item.Subscription == SubscriptionType.None)
            {
                if (contact != null)
                    DeleteContact(contact);
                return;
            }
            if (contact == null)
            {
                contact = new Contact();
                contact.UserId = item.UserId;
                // Offline until its presence arrives, as after a reconnect, so that the presence
                // starts the sync of the chats with it.
                contact.Status = ShowTypes.Unavailable;
            }
            // Nick wins when set: Nick "Bob", Name "Robert" stores "Bob"; an empty Nick stores
            // "Robert".
            contact.Name = string.IsNullOrEmpty(item.Nick) ? item.Name : item.Nick;
            contact.Phone = item.Phone;
            contact.Email = item.Email;
            contact.Subscription = (int) item.Subscription;
            contact.IconNameID = item.PhotoId;
            AddContact(contact);
		}

		private void OnNodeStatusChange(object sender, NodeStatusChangeEventArgs args)
        {
			// After a reconnect every stored status is set to Unavailable, so each presence that
			// follows counts as a change in ChangeContactStatus and can start a sync.
			if (args.NewStatus == NodeStatus.Connected)
				ResetContactStatus();
		}

        public IEnumerable<Contact> GetContacts()
        {
            return _dao.Contact.GetContacts();
        }

		public IEnumerable<Contact> GetContacts(IList<int> contactsIds)
		{
			return _dao.Contact.GetMany(contact => contactsIds.Contains(contact.ID));
		}

		public IEnumerable<Contact> GetContactsRequiredSubscribtion()
		{
			return _dao.Contact.GetMany(c => c.Subscription == (int)SubscriptionType.Invite);
		}

		public Contact GetContactById(int id)
		{
            return _dao.Contact.Get(entity => entity.ID == id);
		}

        public void AddContactDEBUG(Contact contact)
        {
            contact.Subscription = (int)SubscriptionType.Both;
            AddContact(contact);
        }

        /// <summary>
        /// The save happens for any subscription, but a contact saved with None is stored without
        /// an event; IsNewContact is true here even when the roster is updating a known contact.
        /// </summary>
        public void AddContact(Contact contact)
        {
            _dao.Contact.Save(contact);
            Console.WriteLine("++++++ Saved!");
            if (contact.Subscription == (int)SubscriptionType.None)
            {
                return;
            }
            EventBus.Publish<ContactChangeEvent, ContactChangeEventArgs>(new ContactChangeEventArgs
            {
                Obj = contact,
                IsNewContact = true
            });
        }

		/// <summary>
		/// Add contact from global contacts
		/// </summary>
		/// <param name="contact"></param>
		public void AddContactFromGlobal(Contact contact)
		{
			if (GetContactById(contact.ID) != null)
				return; // Already exist
			// SendContactAdd returns true when it queued a Subscribe request (its Subscription is
			// To or None) and false when it queued a Subscribed reply. Example: a global contact
			// arriving with Invite gets a Subscribed reply, false, and is stored as Both.
			var status = SendContactAdd(contact, contact.UserId, null);
			contact.Subscription = status ? (int)SubscriptionType.To : (int)SubscriptionType.Both;
			AddContact(contact);
		}

		public void ChangeContactStatus(long userId, ShowTypes status)
		{
            Contact contact = _dao.Contact.Get(c => c.UserId == userId);
            
			ChangeContactStatus(contact, status);
		}

		/// <summary>
		/// Synchronized locks on this instance, so presences handled on different threads update
		/// the stored status one at a time and the equality check below sees the latest value.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void ChangeContactStatus(Contact contact, ShowTypes status)
		{
            if (contact == null || contact.Status == status)
                return;

            ShowTypes old = contact.Status;
            contact.Status = status;
            _dao.Contact.Save(contact);
            EventBus.Publish<ContactStatusEvent, ContactStatusEventArgs>(new ContactStatusEventArgs
            {
                Contact = contact,
                OldStatus = old
            });
            // Receives the previous status, not the new one, so the file and message checks can
            // tell which transition happened.
            _core.FileRestoreCore.CheckUncompletedFileTransfer(old, contact);

			// Sync contact and his chats and messages
            bool syncEnable;
            CryCoreConfig.Instanse.TryGetValue<bool>("Config.SyncChatMessageEnable", out syncEnable);
            // The message check and the sync below are skipped unless the config value reads true.
            if (!syncEnable)
                return;

			_core.MessageCore.CheckUndeliveredMessages(old, contact);
            if (contact.Status == ShowTypes.Available)
                Task.Run(() => StartSync(contact, false));
		}

        /// <summary>
        /// Runs in two passes. The first checks the stale copy, waits a random 0 to 9 ms, reloads
        /// the contact by ID and calls itself with secondCheck true, so the sync only runs if the
        /// stored LastSyncTime is still old enough.
        /// </summary>
        private async Task StartSync(Contact contact, bool secondCheck)
        {
            if (IsSyncTimeCome(contact))
            {
                if (!secondCheck)
                {
                    var rnd = new Random();
                    var time = rnd.Next(10);
                    await Task.Delay(time);
                    Contact c = _dao.Contact.Get(entity => entity.ID == contact.ID);
                    await StartSync(c, true);
                    return;
                }
                // Chats are synced before the chat for this contact is fetched or created and its
                // messages synced.
                _core.SyncChatCore.SyncChats(contact);
                Models.Chat chat = _core.ChatCore.GetOrCreateChatByContactId(contact.ID);
                _core.SyncMessageCore.SyncChatMessages(chat);
            }
        }

        private static bool IsSyncTimeCome(Contact contact)
        {
            // Strictly more than two minutes: a sync 3 minutes ago gives 3.0 > 2.0 and runs;
            // exactly 2.0 does not.
            return (DateTime.UtcNow - contact.LastSyncTime).TotalMinutes > 2.0;
        }

        public Contact GetContactByUserId(long userId)
        {
            return _dao.Contact.Get(c => c.UserId == userId);
        }

        public void SetFavoriteStatus(int contactId, bool makeFavorite)
        {
            // The flag is written as 1 or 0, and the contact is then reloaded so the event carries
            // the stored state; an unknown ID writes nothing visible and publishes nothing.
            _dao.Contact.SetFavoriteStatus(contactId, (makeFavorite ? 1 : 0));

            Contact contact = _dao.Contact.Get(entity => entity.ID == contactId);
            if (contact == null)
                return;
            EventBus.Publish<ContactChangeEvent, ContactChangeEventArgs>(new ContactChangeEventArgs
            {
                Obj = contact,
                Action = ContactChangeEventArgs.ChangeAction.Update,
                IsNewContact = false
            });
        }

        /// <summary>
        /// The chat is removed before the contact row, while contact.ID still refers to a stored
        /// contact.
        /// </summary>
        public void DeleteContact(Contact contact)
        {
            // Remove chat
            _core.ChatCore.RemoveChatByContact(contact.ID);

            // Remove contact
            _dao.Contact.RemoveById(contact.ID);
			// Setting None on the in-memory object lets event subscribers see the contact as gone.
			contact.Subscription = (int) SubscriptionType.None;
			EventBus.Publish<ContactChangeEvent, ContactChangeEventArgs>(new ContactChangeEventArgs
            {
                Obj = contact,
                Action = ContactChangeEventArgs.ChangeAction.Delete,
                IsNewContact = true
            });
        }

        public IEnumerable<Contact> FindContactsRemote(string request, bool excludeExisting)
        {
            if (_transport != null)
            {
                IList<RosterItemTO> list = _transport.Find(request);
                // Select is lazy, so each enumeration below and by the caller reruns
                // ConvertToContact and builds new Contact objects.
                IEnumerable<Contact> contacts = list.Select(ConvertToContact);
                if (excludeExisting)
                {
                    var contactsUserIds = new List<long>();
                    foreach (var c in contacts)
                    {
                        contactsUserIds.Add(c.UserId);
                    }
                    // Found users already stored locally are filtered out by UserId, leaving only
                    // people who can still be added.
                    var existing = _dao.Contact.GetMany(contact => contactsUserIds.Contains(contact.UserId));
                    var existingUserIds = new List<long>();
                    foreach (var c in existing)
                    {
                        existingUserIds.Add(c.UserId);
                    }
                    contacts = contacts.Where(c => !existingUserIds.Contains(c.UserId));                    
                }
                return contacts;
			}
            Console.WriteLine("P2P Transport not found!");
            return new List<Contact>();
        }
        
		private Contact ConvertToContact(RosterItemTO itemTo)
        {
            return new Contact
            {
                ID = -1,
                UserId = itemTo.UserId,
                Name = itemTo.Name,
                Subscription = (int)itemTo.Subscription,
                IconNameID = itemTo.PhotoId
            };
        }

        /// <summary>
        ///     User request authorization
        /// </summary>
        /// <param name="userId">User id</param>
        public void AddContact(long userId)
        {
            AddContact(userId, null);
        }

        public void AddContact(long userId, string message)
		{
			Contact contact = _dao.Contact.Get(co => co.UserId == userId);
			SendContactAdd(contact, userId, message);
		}

        private bool SendContactAdd(Contact c, long userId, string message)
        {
            // No stored contact, or Subscription To or None, queues a Subscribe request with the
            // message; any other value, such as Invite or Both, queues a Subscribed reply instead.
            if (c == null ||
                c.Subscription == (int)SubscriptionType.To ||
                c.Subscription == (int)SubscriptionType.None)
            {
                _core.SecureTransportQueue.QueueP2PAction(
                    tr => tr.Subscribe(userId, message), "SubscribeContact " + userId, true);
                return true;
            }
            _core.SecureTransportQueue.QueueP2PAction(
                tr => tr.Subscribed(c.UserId), "Subscribed", true);
            return false;
        }

        /// <summary>
        /// Remove from contact or reject invite
        /// </summary>
        public void RemoveContact(int contactId)
        {
            Contact contact = _dao.Contact.Get(entity => entity.ID == contactId);
            if (contact == null)
                return;
            // The remote notice is queued before local deletion, and the contact object is
            // captured by the queued action, so it outlives the stored row.
            RemoveContact(contact);
            DeleteContact(contact);
        }

        public void RemoveContactByUserId(long userId)
        {
            Contact contact = _dao.Contact.Get(co => co.UserId == userId);
            if (contact == null)
                return;
            RemoveContact(contact);
            DeleteContact(contact);
        }

        private void RemoveContact(Contact c)
        {
            if (c == null)
                return;
            // With an existing subscription an Unsubscribe is sent; any other value, such as
            // Invite, sends Unsubscribed to reject the pending request.
            if (c.Subscription == (int)SubscriptionType.Both ||
                c.Subscription == (int)SubscriptionType.To)
            {
                // Отправляем
                _core.SecureTransportQueue.QueueP2PAction(
                        tr => tr.Unsubscribe(c.UserId), "Unsubscribe", true);
            }
            else
            {
                // Отклоняем запрос
                _core.SecureTransportQueue.QueueP2PAction(
                    tr => tr.Unsubscribed(c.UserId), "Unsubscribed", true);
            }
        }

        public void HandleSubscribeContact(long userId, string userName)
        {
            Contact contact = _dao.Contact.Get(c => c.UserId == userId);
            // An unknown sender is stored as an Invite, which GetContactsRequiredSubscribtion
            // returns; a known one only has its name refreshed when it differs.
            if (contact == null)
            {
                contact = new Contact
                {
                    Name = userName,
                    UserId = userId,
                    Subscription = (int) SubscriptionType.Invite
                };
                _dao.Contact.Save(contact);
            }
            else if (!contact.Name.Equals(userName))
            {
                contact.Name = userName;
                _dao.Contact.Save(contact);
            }
            // Published for new and known senders alike, so each incoming request reaches the
            // subscribers.
            EventBus.Publish<ContactSubscribeEvent, ContactSubscribeEventArgs>(new ContactSubscribeEventArgs
            {
                Obj = contact
            });
        }

		public void ResetContactStatus()
		{
            // Writes to the store only and publishes no status events.
            _dao.Contact.ResetAllContactStatuses(ShowTypes.Unavailable);
		}

		/// <summary>
		/// Чистим контакты которых нет в ростере
		/// ставим для всех оффлайн
		/// </summary>
		public void DoPrepareToStart()
		{
			// Deleting None contacts comes first, so only contacts still in a subscription are
			// left to be reset to offline.
			_dao.Contact.DeleteContactsBySubscription(SubscriptionType.None);
            _dao.Contact.ResetAllContactStatuses(ShowTypes.Unavailable);
		}

		public void HandleSubscribedContact(long @from, ShowTypes show)
		{
			Contact contact = _dao.Contact.Get(c => c.UserId == from);
			if (contact == null)
				return;
			// Status and subscription are set directly, not through ChangeContactStatus, so no
			// status event, transfer check or sync follows from this path.
			contact.Status = show;
			contact.Subscription = (int) SubscriptionType.Both;
			_dao.Contact.Save(contact);
            EventBus.Publish<ContactChangeEvent, ContactChangeEventArgs>(new ContactChangeEventArgs
            {
                Obj = contact,
                IsNewContact = false
            });
        }

        public void UpdateContactAndNotify(Contact contact)
        {
            _dao.Contact.Save(contact);
            // Saves whatever the caller changed and always reports it as an update to a known
            // contact.
            EventBus.Publish<ContactChangeEvent, ContactChangeEventArgs>(new ContactChangeEventArgs
            {
                Obj = contact,
                IsNewContact = false
            });
        }

        public bool IsContactsLoaded()
        {
            return _transport != null && _transport.ContactsLoaded;
        }

        public void Dispose()
        {
        }
    }
}
