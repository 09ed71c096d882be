/*
 * Builds Message objects in the same three shapes as IncomingMessageFactory. These are chat-bound
 * text stamped with UTC now and the chat's sending type, bare text with a given time, and a
 * peer-to-peer message. P2P messages from here are also flagged CanEdit.
 */
using System;
using Mono.EvmeTia.Core.BL.Transport;
using Mono.EvmeTia.Core.BL.Models;

namespace Mono.EvmeTia.Core.BL.Factory
{
    public class OutgoingMessageFactory : IMessageFactory
    {
        public Message CreateTextMessage(string text, Chat chat, int @from)
        {
            var message = new Message
            {
                Msg = text,
                ChatId = chat.ID,
                Time = DateTime.UtcNow,
                @From =  from,
                Type = (int)chat.SendingType
            };

            return message;
        }

        public Message CreateSimpleTextMessage(string text, int from, int chatId, DateTime time)
        {
            return new Message { ChatId = chatId, Msg = text, From = from, Time = time };
        }

        public Message CreateP2PMessage(string message, int author, bool isRead, int chatId, DateTime time)
        {
            return new Message
            {
                Msg = message.Trim(),
                From = author,
                ChatId = chatId,
                Time = time,
                TransportType = (int)TransportType.P2P,
                CanEdit = true,
            };
        }
    }
}
