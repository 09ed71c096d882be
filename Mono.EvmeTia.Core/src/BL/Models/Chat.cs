/*
 * Models a chat stored in SQLite, either one-to-one or group. Properties marked [Ignore], such as
 * the last-message summary and the in-memory participant list, are not table columns. Constructors
 * fill Participants from contacts, wrapping each one as a participant with the Add action. Group
 * constructors also set the group type and make this user admin. Participant queries filter on
 * that action to tell active members from the rest. Equality and hashing use name, guid, creator,
 * creation time and image id, not ID or participants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordaNix;
using LordaNix.Cry;
using LordaNix.Dto.Sync;
using Mono.EvmeTia.Core.BL.Models.Extras;
using Mono.EvmeTia.Core.BL.Transport;
using SQLite;

namespace Mono.EvmeTia.Core.BL.Models
{
    [Preserve(AllMembers = true)]
    public class Chat : BusinessEntityBase
    {
        public const int DefaultMessageCountToLoad = 20;

        [Indexed]
        public string Name { get; set; }
        public string Security { get; set; }
        public bool Open { get; set; }
        public bool IsOtrEnable { get; set; }
        public bool IsAdmin { get; set; }

        /// <summary>
        /// Fields marked [Ignore] are not columns in the table, so on objects loaded from it they
        /// hold default values unless set afterwards.
        /// </summary>
        [Ignore]
        public DateTime LastMessageTime { get; set; }
        [Ignore]
        public int UnreadMessagesCount { get; set; }
        [Ignore]
        public bool IsLastMessageFile { get; set; }
        [Ignore]
        public string LastMessageText { get; set; }
        [Ignore]
        public int LastMessageSenderId { get; set; }

        public string ChatGuid { get; set; }
        public long Creator { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime ModifiedTime { get; set; }
        public DateTime JoinToTheChatTime { get; set; }
        public string ImageId { get; set; }
        public int CurrentHash { get; set; }
        public int ParticipantsHash { get; set; }
        public DateTime SyncTime { get; set; }
        public ChatType Type { get; set; }
        public ChatParticipantActionType MyAction { get; set; }
        public ChatMode ChatMode { get; set; }

        [Ignore]
        public TransportType SendingType { get; set; }
        /// <summary>
        /// Not stored, so a chat loaded from the table starts with the empty list made by the
        /// parameterless constructor.
        /// </summary>
        [Ignore]
        public IList<ParticipantExtraItem> Participants { get; private set; }


        public Chat()
        {
            // Every other constructor chains here, so all chats start with P2P sending, Add as
            // this user's action and the one-to-one chat type.
            SendingType = TransportType.P2P;
            Participants = new List<ParticipantExtraItem>();
            MyAction = ChatParticipantActionType.Add;
            Type = ChatType.Chat;
        }

        public Chat(Contact participant)
            : this()
        {
            // One-to-one chats take the other person's name.
            Name = participant.Name;
            AddContact(participant);
        }
        public Chat(ParticipantExtraItem participant)
            : this()
        {
            Name = participant.Contact.Name;
            AddParticipant(participant);
        }

        public Chat(string name, IList<Contact> contacts)
            : this()
        {
            Name = name;
            Type = ChatType.Group;
            // The creator of a new group is marked admin.
            IsAdmin = true;
            AddParticipants(contacts);
            Console.WriteLine("Participants count:{0}", contacts.Count);
        }

        public Chat(IList<Contact> contacts)
            : this()
        {
            // Unnamed group: Name stays null, which both Equals and GetHashCode accept.
            Type = ChatType.Group;
            AddParticipants(contacts);
            IsAdmin = true;
        }

        public void AddParticipants(IList<Contact> contacts)
        {
            foreach (Contact c in contacts)
            {
                AddContact(c);
            }
        }

        public void AddContact(Contact c)
        {
            AddParticipant(new ParticipantExtraItem(c, ChatParticipantActionType.Add));
        }

        public void AddParticipant(ParticipantExtraItem participant)
        {
            Participants.Add(participant);
        }

        public void SetParticipants(IList<ParticipantExtraItem> participants)
        {
            // Replaces the contents in place, keeping the same instance. The cast relies on
            // Participants being the List made in the constructor, which the private setter keeps
            // so.
            Participants.Clear();
            (Participants as List<ParticipantExtraItem>).AddRange(participants);
        }

        public bool IsGroup
        {
            get
            {
                return (Type == ChatType.Group);
            }
        }

        [Obsolete]
        public IList<int> GetContactsId()
        {
            return Participants.Select(item => item.Contact.ID).ToList();
        }

        [Obsolete]
        public IList<Contact> GetContacts()
        {
            return Participants.Select(item => item.Contact).ToList();
        }

        public IList<int> GetParticipantsId()
        {
            return this.Participants.Select(item => item.Contact.ID).ToList();
        }

        /// <summary>
        /// Only participants whose action is Add count as active, while GetParticipantsId returns
        /// everyone.
        /// </summary>
        public IList<int> GetActiveParticipantsId()
        {
            return this.Participants.Where(item => ChatParticipantActionType.Add == item.ActionType).Select(item => item.Contact.ID).ToList();
        }

        public IEnumerable<Contact> GetActiveParticipants()
        {
            // Lazy: the filter runs only when the result is enumerated, so later changes to
            // Participants show up in it.
            return this.Participants.Where(item => ChatParticipantActionType.Add == item.ActionType).Select(item => item.Contact);
        }

        protected bool Equals(Chat other)
        {
            // ID, participants and fields marked [Ignore] take no part, so two rows with the same
            // five identity fields compare equal.
            return string.Equals(Name, other.Name)
                && ChatGuid == other.ChatGuid
                && Creator == other.Creator 
                && CreationTime.Equals(other.CreationTime)
                && string.Equals(ImageId, other.ImageId);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact type match, so a subclass instance never equals a plain Chat.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((Chat)obj);
        }

        public override int GetHashCode()
        {
            // Combines the same five fields that Equals compares, so equal chats hash equal. Each
            // step multiplies by 397 before XOR-ing in the next field.
            int hashCode = Name != null ? SharedUtils.StringHashCode(Name) : 0;
            hashCode = (hashCode * 397) ^ SharedUtils.StringHashCode(ChatGuid);
            hashCode = (hashCode * 397) ^ Creator.GetHashCode();
            hashCode = (hashCode * 397) ^ CreationTime.GetHashCode();
            hashCode = (hashCode * 397) ^ (ImageId != null ? SharedUtils.StringHashCode(ImageId) : 0);
            return hashCode;
        }

        public override string ToString()
        {
            return base.ToString() + ", " + string.Format("[Chat: Name={0}, Security={1}, Open={2}, IsOtrEnable={3}, IsAdmin={4}," +
                " LastMessageTime={5}, UnreadMessagesCount={6}, LastMessageText={7}, LastMessageSenderId={8}, ChatGuid={9}," +
                " CreationTime={10}, ModifiedTime={11}, JoinToTheChatTime={12}, ImageId={13}, CurrentHash={14}, ParticipantsHash={15}," +
                " SyncTime={16}, Type={17}, MyAction={18}, SendingType={19}, IsGroup={20}]",
                Name, Security, Open, IsOtrEnable, IsAdmin, LastMessageTime, UnreadMessagesCount, LastMessageText, LastMessageSenderId,
                ChatGuid, CreationTime, ModifiedTime, JoinToTheChatTime, ImageId, CurrentHash, ParticipantsHash, SyncTime, Type, MyAction, SendingType, IsGroup );
        }
    }
}
