/*
 * Builds Message objects in three shapes. The first comes from a Chat and is stamped with the
 * current UTC time and the chat's sending type. The second is bare text with a caller-supplied
 * time and no Type. The third is a peer-to-peer message marked with the P2P transport type. Text
 * is stored exactly as given; the outgoing factory differs here, because it trims P2P text.
 */
using Mono.EvmeTia.Core.BL.Models;
using System;
using Mono.EvmeTia.Core.BL.Transport;

namespace Mono.EvmeTia.Core.BL.Factory
{
    public class IncomingMessageFactory : IMessageFactory
    {
        public Message CreateTextMessage(string text, Chat chat, int @from)
        {
            // The chat must be non-null, since its ID and SendingType are read.
            var message = new Message
            {
                Msg = text,
                ChatId = chat.ID,
                Time = DateTime.UtcNow,
                From = @from,
                Type = (int)chat.SendingType
            };

            return message;
        }

        public Message CreateSimpleTextMessage(string text, int author, int chatId, DateTime time)
        {
            return new Message { ChatId = chatId, Msg = text, From = author, Time = time };
        }

        public Message CreateP2PMessage(string message, int author, bool isRead, int chatId, DateTime time)
        {
            return new Message
            {
                Msg = message,
                From = author,
                ChatId = chatId,
                Time = time,
                TransportType = (int)TransportType.P2P,
            };
        }
    }
}
