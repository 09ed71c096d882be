/*
 * Event carrying a chat id, the sending contact and its typing state. Equality for the args uses
 * only the chat and the sender. Two notices from one sender in one chat therefore compare equal
 * whatever their TypingType.
 */
using Mono.EvmeTia.Core.BL.Models;
using LordaNix.Dto;

namespace Mono.EvmeTia.Core.BL.Events
{
    public class ChatTypingEvent : CryEvent<ChatTypingEventArgs>
    {
    }

    public class ChatTypingEventArgs : ICryEventArgs
    {
        #region Properties

        public int ChatId { get; set; }
        public Contact From { get; set; }
        public TypingMessage.IsTypingType TypingType { get; set; }

        #endregion

        #region Equals
        protected bool Equals(ChatTypingEventArgs other)
        {
            // TypingType is not compared, and From must be non-null on both sides because its ID
            // is read directly.
            return ChatId == other.ChatId && From.ID == other.From.ID;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ChatTypingEventArgs)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = ChatId;
                // A null From contributes 0. With ChatId 5 and a From.ID that hashes to 7, the
                // result is (5*397)^7 = 1985^7 = 1990.
                result = result * 397 ^ (From != null ? From.ID.GetHashCode() : 0);
                return result;
            }
        }
        public override string ToString()
        {
            return string.Format("ChatId: {0}, From: {1}, TypingType: {2}", ChatId, From, TypingType);
        }
        #endregion

    }
}
