/*
 * Keeps chats in the Dao and answers the UI's chat queries, mostly by passing them straight to
 * _dao.Chat. Each membership change is first written as relation rows in one transaction.
 * UpdateChatParticipantHash then recomputes the participant hash from the stored rows, and the
 * chat is reloaded so a ChatUpdateEvent can be published with the fresh copy. A removed member
 * keeps its relation row, with a Removed action and a new time, and the participant sync compares
 * those times. The id of the chat the user has open is the only in-memory state shared between
 * threads, and it is read and written under _sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordaNix;
using LordaNix.Cry;
using LordaNix.Dto.Sync;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Transport;
using Mono.EvmeTia.Core.DAL;

namespace Mono.EvmeTia.Core.BL.Managers
{
    /// <summary>
    /// Chats: one-to-one chats made on demand, group chats with a shared guid, membership,
    /// renames, unread counts and the one chat the user has open. Other devices and users learn
    /// about group changes through the hashes compared by SyncChatManager.
    /// </summary>
    internal class ChatManager : IChatsCore, IChatsPublicCore, ITransportCore, IDisposable
    {
        /// <summary>
        /// How many chats the recent list holds.
        /// </summary>
        private const int RecentChatsCount = 100;

        /// <summary>
        /// Value of _activeChatId while no chat is open; CloseActiveChat sets it, and so does
        /// RemoveChat when it deletes the open chat.
        /// </summary>
        private const int NoActiveChat = -1;

        /// <summary>
        /// Guards _activeChatId. It is also held for the whole of GetOrCreateChatByContactId, so
        /// two calls on this instance for one contact cannot both find no chat and each create one.
        /// </summary>
        private readonly object _sync = new object();
        private ICore _core;
        private Dao _dao;
        private CryTransport _transport;
        private int _activeChatId = NoActiveChat;

        public ChatManager(ICore core, Dao dao)
        {
            _core = core;
            _dao = dao;
        }

        #region Implementation of ITransportCore

        public void RegisterTransport(CryTransport transport)
        {
            _transport = transport;
        }

        public void UnregisterTransport()
        {
            _transport = null;
        }

        #endregion

        #region Implementation of IChatsPublicCore

        public IEnumerable<Chat> GetRecentChats(HashSet<int> openedChatsIds, bool withParticipants = true)
        {
            // ToList keeps the returned chats as the same objects whose participants are set in
            // the loop below.
            var chats = _dao.Chat.GetRecentChats(openedChatsIds, RecentChatsCount).ToList();
            if (withParticipants)
            {
                // Single chats come with their participant already; groups are completed here.
                foreach (var chat in chats.Where(c => c.IsGroup))
                    chat.SetParticipants(_dao.Chat.GetChatParticipants(chat.ID).ToList());
            }
            return chats;
        }

        public IEnumerable<Chat> GetChatsWithUnreadMessages(bool withParticipants = true)
        {
            return _dao.Chat.GetChatsWithUnreadMessages(withParticipants);
        }

        public IEnumerable<GenericEntity> GetSingleChatsUnreadInfo()
        {
            return _dao.Chat.GetSingleChatsUnreadInfo();
        }

        public void CloseActiveChat()
        {
            lock (_sync)
            {
                _activeChatId = NoActiveChat;
            }
        }

        public void SetActiveChat(int chatId)
        {
            lock (_sync)
            {
                _activeChatId = chatId;
            }

            // The id is stored even when no chat has it; only the ChatOpenEvent is skipped then.
            // The event is published outside the lock.
            var chat = _dao.Chat.GetChatById(chatId, true);
            if (chat != null)
                EventBus.Publish<ChatOpenEvent, ChatOpenEventArgs>(new ChatOpenEventArgs { Obj = chat });
        }

        public bool IsCurrentChatActive(int chatId)
        {
            // With no chat open, passing NoActiveChat (-1) also returns true.
            lock (_sync)
            {
                return _activeChatId == chatId;
            }
        }

        public Chat FindChatById(int chatId)
        {
            return _dao.Chat.GetChatById(chatId, true);
        }

        /// <summary>
        /// The one-to-one chat with the contact, made and stored on first use; null when the
        /// contact does not exist.
        /// </summary>
        public Chat GetOrCreateChatByContactId(int contactId)
        {
            lock (_sync)
            {
                // The lookup, the insert and the hash update all run under _sync; see the field.
                var chat = GetChatByContactIdIfExist(contactId);
                if (chat != null)
                    return chat;

                var contact = _dao.Contact.Get(c => c.ID == contactId);
                if (contact == null)
                    return null;

                var now = _core.TimeCore.GetDateTime();
                chat = new Chat(contact)
                {
                    // Message sync names every chat by a guid; for a one-to-one chat it stays local.
                    // No join time: its whole history may be synced.
                    ChatGuid = Guid.NewGuid().ToString(),
                    Type = ChatType.Chat,
                    CreationTime = now,
                    ModifiedTime = now
                };
                // chat.ID is read only after Save, inside the same transaction, so the relation
                // row points at the chat row just stored.
                _dao.Chat.RunInTransaction(() =>
                {
                    _dao.Chat.Save(chat);
                    _dao.ChatContactRelation.Save(new ChatsToContactsRelation(chat.ID, contact.ID, chat.Type)
                    {
                        JoinTime = now
                    });
                });
                // The hash is computed after the transaction because it reads the saved relation
                // back through GetChatById.
                UpdateChatParticipantHash(chat.ID);

                // The chat is reloaded instead of returning the local object, so the caller gets
                // the stored row with its participant hash. Unlike group creation, no
                // ChatUpdateEvent is published here.
                return _dao.Chat.GetChatById(chat.ID, true);
            }
        }

        public Chat GetChatByContactIdIfExist(int contactId)
        {
            return _dao.Chat.GetSingleChatByParticipantId(contactId);
        }

        public Chat CreateGroupChat(IEnumerable<Contact> participants)
        {
            return CreateGroupChat(null, participants);
        }

        public Chat CreateGroupChat(IEnumerable<int> participantsIds)
        {
            return CreateGroupChat(null, participantsIds);
        }

        public Chat CreateGroupChat(string name, IEnumerable<int> participantsIds)
        {
            var ids = participantsIds.ToList();
            // Ids with no contact row are dropped without notice. Because the contacts table is
            // filtered, an id listed twice still yields one contact.
            var contacts = _dao.Contact.GetMany(c => ids.Contains(c.ID)).ToList();
            return CreateGroupChat(name, contacts);
        }

        /// <summary>
        /// The local user creates, owns and joins the group; without a name the group is named
        /// after its members.
        /// </summary>
        public Chat CreateGroupChat(string name, IEnumerable<Contact> participants)
        {
            var contacts = participants.ToList();
            if (string.IsNullOrEmpty(name))
                name = string.Join(", ", contacts.Select(c => c.Name));

            var now = _core.TimeCore.GetDateTime();
            var chat = new Chat(name, contacts)
            {
                ChatGuid = Guid.NewGuid().ToString(),
                Creator = _dao.KeyValue.GetProfile().UserId,
                CreationTime = now,
                ModifiedTime = now,
                JoinToTheChatTime = now,
                MyAction = ChatParticipantActionType.Add
            };
            // CurrentHash is taken after the name and times are set. RenameGroupChat takes it
            // again after a rename.
            chat.CurrentHash = chat.GetHashCode();

            _dao.Chat.RunInTransaction(() =>
            {
                _dao.Chat.Save(chat);
                foreach (var contact in contacts)
                {
                    _dao.ChatContactRelation.Save(new ChatsToContactsRelation(chat.ID, contact.ID, chat.Type)
                    {
                        JoinTime = now
                    });
                }
            });
            // Runs after the transaction so it sees the relations just saved.
            UpdateChatParticipantHash(chat.ID);

            var created = _dao.Chat.GetChatById(chat.ID, true);
            Publish(created, ChatUpdateEventArgs.ChatUpdateType.UpdateChat);
            return created;
        }

        /// <summary>
        /// Active members only.
        /// </summary>
        public IEnumerable<Contact> GetChatParticipants(int chatId)
        {
            return _dao.Chat.GetChatContacts(chatId);
        }

        public IEnumerable<Contact> GetNotInChatContacts(int chatId)
        {
            return _dao.Chat.GetNotInChatContacts(chatId);
        }

        public int GetUnreadChatsCount()
        {
            return _dao.Chat.GetUnreadChatsCount();
        }

        public int GetChatUnreadMessagesCount(int chatId)
        {
            return _dao.Chat.GetChatUnreadMessagesCount(chatId);
        }

        /// <summary>
        /// A former member is added again by turning the old relation back to Add.
        /// </summary>
        public void AddParticipantsToChat(int chatId, IEnumerable<int> contactIds)
        {
            var chat = _dao.Chat.GetChatById(chatId, false);
            if (chat == null || !chat.IsGroup)
                return;

            var now = _core.TimeCore.GetDateTime();
            _dao.Chat.RunInTransaction(() =>
            {
                var relations = _dao.ChatContactRelation.GetRelationByChatId(chatId).ToList();
                // Distinct makes a contact listed twice produce one save.
                foreach (var contactId in contactIds.Distinct())
                {
                    // Any existing relation is reused, whatever its action, so a former member
                    // gets its old row back instead of a second one.
                    var relation = relations.FirstOrDefault(r => r.ContactId == contactId) ??
                                   new ChatsToContactsRelation(chatId, contactId, chat.Type);
                    // Only a stored row (ID not 0) that is already Add is skipped. Example: a
                    // member removed at 10:00 has a Removed row; adding them at 10:30 flips it to
                    // Add with JoinTime 10:30, and that later time is what lets the re-add win in
                    // OnSyncParticipants.
                    if (relation.ID != 0 && relation.Aciton == ChatParticipantActionType.Add)
                        continue;
                    relation.Aciton = ChatParticipantActionType.Add;
                    relation.JoinTime = now;
                    _dao.ChatContactRelation.Save(relation);
                }
            });
            // The hash update and the event happen even when every contact was already a member.
            UpdateChatParticipantHash(chatId);

            Publish(_dao.Chat.GetChatById(chatId, true), ChatUpdateEventArgs.ChatUpdateType.AddContacts);
        }

        public void UpdateChat(Chat chat)
        {
            // Saves the chat as given, without recomputing CurrentHash or the participant hash;
            // RenameGroupChat sets CurrentHash before calling this.
            _dao.Chat.Save(chat);
            Publish(chat, ChatUpdateEventArgs.ChatUpdateType.UpdateChat);
        }

        public void RenameGroupChat(int chatId, string newGroupChatName)
        {
            var chat = _dao.Chat.GetChatById(chatId, true);
            if (chat == null || !chat.IsGroup)
                return;

            // The name is not checked, so an empty name is stored as is.
            chat.Name = newGroupChatName;
            chat.ModifiedTime = _core.TimeCore.GetDateTime();
            chat.CurrentHash = chat.GetHashCode();
            UpdateChat(chat);
        }

        /// <summary>
        /// Members are kept as Removed relations, so the change travels with the participant list.
        /// </summary>
        public void RemoveParticipantsFromChat(int chatId, ICollection<int> contactsIds)
        {
            var chat = _dao.Chat.GetChatById(chatId, false);
            if (chat == null || !chat.IsGroup)
                return;

            var now = _core.TimeCore.GetDateTime();
            _dao.Chat.RunInTransaction(() =>
            {
                // Only rows currently Add are changed. Contacts that are not members, or are
                // already removed, are ignored, so repeating a removal writes nothing.
                var relations = _dao.ChatContactRelation.GetRelationByChatId(chatId)
                                    .Where(r => contactsIds.Contains(r.ContactId) && r.Aciton == ChatParticipantActionType.Add)
                                    .ToList();
                foreach (var relation in relations)
                {
                    relation.Aciton = ChatParticipantActionType.Removed;
                    // JoinTime also records when the member was removed. OnSyncParticipants lets
                    // the later of this time and a received date win.
                    relation.JoinTime = now;
                    _dao.ChatContactRelation.Save(relation);
                }
            });
            UpdateChatParticipantHash(chatId);

            Publish(_dao.Chat.GetChatById(chatId, true), ChatUpdateEventArgs.ChatUpdateType.DeleteContacts);
        }

        #endregion

        #region Implementation of IChatsCore

        public Chat FindChatByGuid(string chatGuid)
        {
            // First finds the row by guid, then reloads it through GetChatById so the result has
            // the same full form as FindChatById. An unknown guid gives null.
            var chat = _dao.Chat.Get(c => c.ChatGuid == chatGuid);
            return chat == null ? null : _dao.Chat.GetChatById(chat.ID, true);
        }

        public void RemoveChatByContact(int contactId)
        {
            // Only the one-to-one chat with the contact is removed; group chats they belong to
            // stay.
            var chat = GetChatByContactIdIfExist(contactId);
            if (chat != null)
                RemoveChat(chat);
        }

        /// <summary>
        /// Null when the user is not a known contact.
        /// </summary>
        public Chat GetOrCreateChatByUserId(long userId)
        {
            var contact = _dao.Contact.Get(c => c.UserId == userId);
            return contact == null ? null : GetOrCreateChatByContactId(contact.ID);
        }

        /// <summary>
        /// The hash covers the user ids of every active member, the local user included, so each
        /// member's device computes the same value for the same membership.
        /// </summary>
        public void UpdateChatParticipantHash(int chatId)
        {
            // Example: active members with user ids 7 and 3, local user 5 with MyAction Add:
            // "3,5,7" is hashed. Sorting makes the value independent of row order, and Distinct
            // drops the local id if it also appears as a contact. When MyAction is not Add, the
            // local user is left out.
            var chat = _dao.Chat.GetChatById(chatId, true);
            if (chat == null)
                return;

            var userIds = chat.GetActiveParticipants().Select(c => c.UserId).ToList();
            if (chat.MyAction == ChatParticipantActionType.Add)
                userIds.Add(_dao.KeyValue.GetProfile().UserId);

            var hash = SharedUtils.StringHashCode(string.Join(",", userIds.Distinct().OrderBy(id => id)));
            _dao.Chat.UpdateChatParticipantHash(chatId, hash);
        }

        public void RemoveChat(Chat chat)
        {
            // Messages, relations and the chat row go in one transaction, so a failure leaves all
            // three in place.
            _dao.Chat.RunInTransaction(() =>
            {
                _dao.Message.RemoveAllMessages(chat.ID);
                _dao.ChatContactRelation.RemoveAll(chat.ID);
                _dao.Chat.RemoveById(chat.ID);
            });

            lock (_sync)
            {
                if (_activeChatId == chat.ID)
                    _activeChatId = NoActiveChat;
            }

            // The event carries the caller's Chat object, since the row no longer exists to
            // reload.
            Publish(chat, ChatUpdateEventArgs.ChatUpdateType.DeleteChat);
        }

        #endregion

        private static void Publish(Chat chat, ChatUpdateEventArgs.ChatUpdateType type)
        {
            // Callers pass reload results directly, so a chat deleted in between publishes
            // nothing.
            if (chat == null)
                return;
            EventBus.Publish<ChatUpdateEvent, ChatUpdateEventArgs>(new ChatUpdateEventArgs
            {
                Chat = chat,
                Type = type
            });
        }

        public void Dispose()
        {
        }
    }
}
