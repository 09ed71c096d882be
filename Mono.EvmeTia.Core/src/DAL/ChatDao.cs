/*
 * Reads chats from the local SQLite database and fills each one's computed fields before handing
 * it out. Every chat goes through Fill, which runs a last-message query and an unread-count query,
 * plus a participant lookup when asked, so a list of N chats costs several queries per chat.
 * Unread counting is shared by GetUnreadChatsCount, GetChatUnreadMessagesCount and, through Fill,
 * every chat list. Participants come from ChatsToContactsRelation rows matched to Contact rows in
 * memory, and the setters write single columns with plain UPDATE statements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordaNix.Cry;
using LordaNix.Cry.Events;
using LordaNix.Dto.Sync;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Models.Extras;

namespace Mono.EvmeTia.Core.DAL
{
    /// <summary>
    /// Data access for chats. Chats handed out have their [Ignore] fields filled: the last message
    /// (Left messages are skipped), the unread count and, when asked for, the participants from
    /// ChatsToContactsRelation joined with Contact.
    /// </summary>
    public class ChatDao : BaseDao<Chat>, IChatsDao
    {
        /// <summary>
        /// A message counts as unread when someone else wrote it (From is not 0) and it is not yet
        /// read, left or deleted.
        /// </summary>
        private const string UnreadCondition =
            "\"From\" <> 0 AND MessageStatus NOT IN (?, ?, ?, ?)";

        /// <summary>
        /// Binds the four placeholders of UnreadCondition in order, so Read, Received, Left and
        /// Deleted messages are all excluded; changing one list means changing the other.
        /// </summary>
        private static readonly object[] UnreadArgs =
        {
            MessageStatusType.Read, MessageStatusType.Received, MessageStatusType.Left, MessageStatusType.Deleted
        };

        public ChatDao(Dao dao)
            : base(dao)
        {
        }

        #region Unread

        public int GetUnreadChatsCount()
        {
            // Counts chats rather than messages: a chat with five unread messages adds one.
            return Db.ExecuteScalar<int>("SELECT COUNT(DISTINCT ChatId) FROM Message WHERE " + UnreadCondition,
                                         UnreadArgs);
        }

        public int GetChatUnreadMessagesCount(int chatId)
        {
            // The chat id goes first because "ChatId = ?" comes before UnreadCondition's
            // placeholders in the SQL text.
            var args = new List<object> { chatId };
            args.AddRange(UnreadArgs);
            return Db.ExecuteScalar<int>("SELECT COUNT(*) FROM Message WHERE ChatId = ? AND " + UnreadCondition,
                                         args.ToArray());
        }

        public IEnumerable<Chat> GetChatsWithUnreadMessages(bool withParticipants = true)
        {
            // Filters in memory after filling every chat, so each chat's unread count is queried
            // even when most are zero.
            return GetChats(withParticipants).Where(chat => chat.UnreadMessagesCount > 0).ToList();
        }

        public IEnumerable<GenericEntity> GetSingleChatsUnreadInfo()
        {
            // ContactId is set to 0 when a single chat has no participant left, for example after
            // its contact row was deleted.
            return GetChats(true)
                .Where(chat => !chat.IsGroup && chat.UnreadMessagesCount > 0)
                .Select(chat => new GenericEntity
                {
                    ChatId = chat.ID,
                    ContactId = chat.Participants.Any() ? chat.Participants.First().Contact.ID : 0,
                    Count = chat.UnreadMessagesCount
                })
                .ToList();
        }

        #endregion

        #region Participants

        /// <summary>
        /// Contacts whose last action in the chat is Add.
        /// </summary>
        public IEnumerable<Contact> GetChatContacts(int chatId)
        {
            return GetChatParticipants(chatId)
                .Where(item => item.ActionType == ChatParticipantActionType.Add)
                .Select(item => item.Contact)
                .ToList();
        }

        /// <summary>
        /// Every relation of the chat with its action, removed members included; relations whose
        /// contact is gone are skipped.
        /// </summary>
        public IEnumerable<ParticipantExtraItem> GetChatParticipants(int chatId)
        {
            // Returns early on no relations, so the contact query never runs with an empty id
            // list.
            var relations = Db.FindAll<ChatsToContactsRelation>(relation => relation.ChatId == chatId).ToList();
            if (!relations.Any())
                return new List<ParticipantExtraItem>();

            var contactIds = relations.Select(relation => relation.ContactId).ToList();
            var contacts = Db.FindAll<Contact>(contact => contactIds.Contains(contact.ID)).ToList();

            // Contacts are matched to relations in memory; a relation whose contact row no longer
            // exists is dropped rather than returned with a null contact.
            return relations
                .Select(relation => new { Relation = relation, Contact = contacts.FirstOrDefault(c => c.ID == relation.ContactId) })
                .Where(pair => pair.Contact != null)
                .Select(pair => new ParticipantExtraItem(pair.Contact, pair.Relation.Aciton))
                .ToList();
        }

        public IEnumerable<int> GetChatParticipantsIds(int chatId, ChatParticipantActionType action)
        {
            // Only relations with exactly the given action are returned, so asking for Add leaves
            // out removed members.
            return Db.FindAll<ChatsToContactsRelation>(relation => relation.ChatId == chatId && relation.Aciton == action)
                     .Select(relation => relation.ContactId)
                     .ToList();
        }

        public void UpdateChatParticipantHash(int chatId, int newHash)
        {
            // Writes only this column and does not refill or return the chat.
            Db.Execute("UPDATE Chat SET ParticipantsHash = ? WHERE ID = ?", newHash, chatId);
        }

        /// <summary>
        /// Roster contacts (two-way subscription) that are not active members of the chat.
        /// </summary>
        public IEnumerable<Contact> GetNotInChatContacts(int chatId)
        {
            // Members are read first so the contact filter below can run in memory against their
            // ids.
            var members = GetChatParticipantsIds(chatId, ChatParticipantActionType.Add).ToList();
            return Db.FindAll<Contact>(contact => contact.Subscription == (int)LordaNix.Dto.SubscriptionType.Both)
                     .Where(contact => !members.Contains(contact.ID))
                     .OrderBy(contact => contact.Name)
                     .ToList();
        }

        #endregion

        #region Chats

        /// <summary>
        /// Chats that have messages, newest first, plus the chats in openedChatsIds even when they
        /// are still empty; at most count chats. Single chats always carry their participant.
        /// </summary>
        public IEnumerable<Chat> GetRecentChats(HashSet<int> openedChatsIds, int count)
        {
            // Fill runs on every chat before the filter, and participants are loaded only for
            // single chats. A chat with no visible message keeps a default LastMessageTime and is
            // kept only if its id is in openedChatsIds; a null set keeps none of those. Empty
            // chats sort by CreationTime: with chat A's last message at 10:00 and an opened empty
            // chat B created at 11:00, B comes first.
            var chats = Db.Get<Chat>()
                          .Select(chat => Fill(chat, !chat.IsGroup))
                          .Where(chat => chat.LastMessageTime != default(DateTime) ||
                                         (openedChatsIds != null && openedChatsIds.Contains(chat.ID)))
                          .OrderByDescending(chat => chat.LastMessageTime != default(DateTime) ? chat.LastMessageTime : chat.CreationTime)
                          .Take(count)
                          .ToList();
            return chats;
        }

        public IEnumerable<Chat> GetChats(bool withParticipants = false)
        {
            return Db.Get<Chat>().Select(chat => Fill(chat, withParticipants)).ToList();
        }

        public Chat GetChatById(int chatId, bool withParticipants = true)
        {
            // Get returns the first match or null, so a missing id gives null without calling
            // Fill.
            var chat = Db.Get<Chat>(entity => entity.ID == chatId);
            return chat == null ? null : Fill(chat, withParticipants);
        }

        /// <summary>
        /// Chats the contact belongs to, with any action.
        /// </summary>
        public IEnumerable<Chat> GetChatsByParticipantId(int participantId, bool groupChatOnly = true)
        {
            // Distinct keeps a chat from being filled twice when the contact has several relation
            // rows in it.
            var chatIds = Db.FindAll<ChatsToContactsRelation>(relation => relation.ContactId == participantId)
                            .Select(relation => relation.ChatId)
                            .Distinct()
                            .ToList();
            var chats = Db.FindAll<Chat>(chat => chatIds.Contains(chat.ID)).ToList();
            // With groupChatOnly, a chat must be a group and also carry a non-empty ChatGuid to be
            // returned.
            if (groupChatOnly)
                chats = chats.Where(chat => chat.IsGroup && !string.IsNullOrEmpty(chat.ChatGuid)).ToList();
            return chats.Select(chat => Fill(chat, true)).ToList();
        }

        /// <summary>
        /// The one-to-one chat with the contact, or null.
        /// </summary>
        public Chat GetSingleChatByParticipantId(int participantId)
        {
            var relation = _dao.ChatContactRelation.GetSingleRelationByContactId(participantId);
            // Returns null when no relation is found; otherwise the chat is loaded with
            // participants.
            return relation == null ? null : GetChatById(relation.ChatId, true);
        }

        public void UpdateChatSyncTime(int chatId, DateTime syncTime)
        {
            // Only SyncTime changes; other chat fields and any filled values are untouched.
            Db.Execute("UPDATE Chat SET SyncTime = ? WHERE ID = ?", syncTime, chatId);
        }

        public void UpdateChatJoinTime(int chatId, DateTime joinTime)
        {
            // Only JoinToTheChatTime changes; other chat fields and any filled values are
            // untouched.
            Db.Execute("UPDATE Chat SET JoinToTheChatTime = ? WHERE ID = ?", joinTime, chatId);
        }

        #endregion

        #region Privates

        private Chat Fill(Chat chat, bool withParticipants)
        {
            // Left and Deleted messages are skipped, so a chat whose messages are all removed has
            // no last message here.
            var last = Db.Query<Message>("SELECT * FROM Message WHERE ChatId = ? AND MessageStatus NOT IN (?, ?) " +
                                         "ORDER BY Time DESC LIMIT 1",
                                         chat.ID, MessageStatusType.Left, MessageStatusType.Deleted)
                         .FirstOrDefault();
            // With no visible message the last-message fields are left as they were, which for a
            // freshly loaded chat means a default LastMessageTime.
            if (last != null)
            {
                chat.LastMessageTime = last.Time;
                chat.LastMessageText = last.Msg;
                chat.LastMessageSenderId = last.From;
                chat.IsLastMessageFile = last.IsFileMessage;
            }

            // One extra COUNT query per chat, using the same condition as the other unread counts.
            chat.UnreadMessagesCount = GetChatUnreadMessagesCount(chat.ID);

            if (withParticipants)
            {
                // Participants include removed members, since GetChatParticipants keeps every
                // action.
                chat.SetParticipants(GetChatParticipants(chat.ID).ToList());
                // A one-to-one chat is shown under its contact's current name.
                if (!chat.IsGroup && chat.Participants.Any())
                    chat.Name = chat.Participants.First().Contact.Name;
            }

            // The same instance is changed and returned, so callers holding the chat see the
            // filled fields too.
            return chat;
        }

        #endregion
    }
}
