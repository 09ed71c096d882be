/*
 * SQLite model of a chat message, indexed by chat and by time. It holds status, file status, type
 * and version, plus flags marked [Ignore] that are derived from MessageStatus and Type. The
 * parameterless constructor, and those chaining to it, stamp the current UTC time and the chat
 * type; the others take time and type from their arguments. CopyFrom copies the stored fields
 * except ID and the obsolete Name, and Equals compares ID only.
 */
using System;
using LordaNix;
using SQLite;
using LordaNix.Cry.Events;

namespace Mono.EvmeTia.Core.BL.Models
{
    [Preserve(AllMembers = true)]
    public class Message : BusinessEntityBase
    {
        public MessageStatusType MessageStatus { get; set; }

        public FileStatusType FileStatus { get; set; }
        public int TransportType { get; set; }
        public int MessageInfId { get; set; }

        [Obsolete]
        public string Name { get; set; }

        [Indexed]
        public int ChatId { get; set; }
        public int From { get; set; }

        [Obsolete]
        public string To { get; set; }
        public string Msg { get; set; }
        public int MsgHashCode { get; set; }

        [Indexed]
        public DateTime Time { get; set; }
        public int Type { get; set; }
        public int AccountId { get; set; }
        public bool CanEdit { get; set; }
        public byte MessageVersion { get; set; }

        /// <summary>
        /// Keyed to the add-to-group type 7, not to MESSAGE_TYPE_USER_ADD_TO_GROUP (5).
        /// </summary>
        [Ignore]
        public bool IsNotificationMessage => Type.Equals(MessageTypeConst.MESSAGE_TYPE_ADD_TO_GROUP);

        [Ignore]
        public bool IsFileMessage => Type.Equals(MessageTypeConst.MESSAGE_TYPE_FILE);

        /// <summary>
        /// Sent and Read both count as delivered; any other status does not.
        /// </summary>
        [Ignore]
        public bool IsDelivered => MessageStatus == MessageStatusType.Sent || MessageStatus == MessageStatusType.Read;

        [Ignore]
        public bool IsNotDelivered => MessageStatus == MessageStatusType.NotDelivered;

        [Ignore]
        public bool IsDefault => MessageStatus == MessageStatusType.Default;

        [Ignore]
        public bool IsRead => MessageStatus == MessageStatusType.Read;

        [Ignore]
        public bool IsDeleted => MessageStatus == MessageStatusType.Deleted;

        public Message()
        {
            // Defaults for new messages: the current UTC time and the plain chat type.
            Time = DateTime.UtcNow;
            Type = MessageTypeConst.MESSAGE_TYPE_CHAT;
        }

        public Message(string msg, string to) : this()
        {
            Msg = msg;
            To = to;
        }

        public Message(int from, string to, string msg) : this(msg, to)
        {
            From = from;
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so every field it leaves unset keeps
        /// its type default.
        /// </summary>
        public Message(int from, string to, string msg, DateTime time, int type)
        {
            this.From = from;
            this.To = to;
            this.Msg = msg;
            this.Time = time;
            this.Type = type;
        }

        public Message(int from, string to, string msg, DateTime time)
        {
            this.From = from;
            this.To = to;
            this.Msg = msg;
            this.Time = time;
            this.Type = MessageTypeConst.MESSAGE_TYPE_CHAT;
        }

        /// <summary>
        /// From is the sender's contact id, 0 when no sender is given; To is left null when no
        /// recipient is given.
        /// </summary>
        public Message(Contact from, Contact to, string msg, DateTime time)
        {
            if(from != null)
                this.From = from.ID;
            if(to != null)
                this.To = to.Name;
            this.Msg = msg;
            this.Time = time;
            this.Type = MessageTypeConst.MESSAGE_TYPE_CHAT;
        }

        /// <summary>
        /// Takes what CopyFrom copies, so ID stays 0 and the copy counts as unsaved. Since Equals
        /// compares ID alone, it equals any other message with ID 0.
        /// </summary>
        public Message(Message message)
        {
            CopyFrom(message);
        }

        public void CopyFrom(Message message)
        {
            // Null is rejected with ArgumentException before any field changes.
            if (message == null)
                throw new ArgumentException("Message can't be null.");

            MessageStatus = message.MessageStatus;
            FileStatus = message.FileStatus;
            TransportType = message.TransportType;
            MessageInfId = message.MessageInfId;
            ChatId = message.ChatId;
            From = message.From;
            To = message.To;
            Msg = message.Msg;
            MsgHashCode = message.MsgHashCode;
            Time = message.Time;
            Type = message.Type;
            AccountId = message.AccountId;
            CanEdit = message.CanEdit;
            MessageVersion = message.MessageVersion;
        }

        public override bool Equals(object obj)
        {
            var msg = obj as Message;

            return msg != null && ID == msg.ID;
        }

        /// <summary>
        /// Mixes sender, text, time, type, MessageInfId and chat id. Because * binds tighter than
        /// ^, only From's hash is scaled by 86 and only Type's by 39.
        /// </summary>
        public override int GetHashCode()
        {
            return (From.GetHashCode() * 86 ^SharedUtils.StringHashCode(Msg)) ^ (Time.GetHashCode()) ^
                Type.GetHashCode() * 39 ^ MessageInfId.GetHashCode() ^ ChatId.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("MessageStatus: {0}, FileStatus: {1}, TransportType: {2}, MessageInfId: {3}, Name: {4}," +
                " ChatId: {5}, From: {6}, To: {7}, Msg: {8}, MsgHashCode: {9}, Time: {10}, Type: {11}, AccountId: {12}," +
                " CanEdit: {13}, MessageVersion: {14}, IsNotificationMessage: {15}, IsFileMessage: {16}, IsDelivered: {17}," +
                " IsNotDelivered: {18}, IsDefault: {19}, IsRead: {20}, IsDeleted: {21}",
                MessageStatus, FileStatus, TransportType, MessageInfId, Name, ChatId, From, To, Msg, MsgHashCode, Time, Type,
                AccountId, CanEdit, MessageVersion, IsNotificationMessage, IsFileMessage, IsDelivered, IsNotDelivered, IsDefault,
                IsRead, IsDeleted);
        }
    }
}
