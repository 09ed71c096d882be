/*
 * Link row between a chat and a contact, indexed on ChatId. It carries the chat's type, the
 * contact's action in that chat (Add by default) and the join time.
 */
using LordaNix.Cry;
using LordaNix.Dto.Sync;
using SQLite;
using System;

namespace Mono.EvmeTia.Core.BL.Models
{
    [Preserve(AllMembers = true)]
    public class ChatsToContactsRelation : BusinessEntityBase
    {
        /// <summary>
        /// Kind of chat a relation belongs to, in the numbering of ChatType: Contact is the
        /// one-to-one chat.
        /// </summary>
        public enum ChatTypes
        {
            /// <summary>
            /// These values match ChatType, so the two enums can be cast into each other.
            /// </summary>
            Contact = (int)ChatType.Chat,
            Group = (int)ChatType.Group
        }

        [Indexed]
        public int ChatId { get; set; }
        public ChatType ChatType { get; set; }
        public int ContactId { get; set; }
        public ChatParticipantActionType Aciton { get; set; }
        public DateTime JoinTime { get; set; }

        public ChatsToContactsRelation()
        {
            Aciton = ChatParticipantActionType.Add;
        }

        public ChatsToContactsRelation(int chatId, int contactId, ChatType chatType)
            : this()
        {
            ChatId = chatId;
            ChatType = chatType;
            ContactId = contactId;
        }
    }
}
