/*
 * Declares a factory with three ways to build a Message: from text, a Chat object and a sender, or
 * from raw ids, a sender and a time.
 */
using Mono.EvmeTia.Core.BL.Models;
using System;
using System.Linq;

namespace Mono.EvmeTia.Core.BL.Factory
{
    public interface IMessageFactory
    {
        Message CreateTextMessage		    (string text, Chat chat, int from);
        Message CreateSimpleTextMessage     (string text, int from, int chatId, DateTime time);
        Message CreateP2PMessage            (string message, int author, bool isRead, int chatId, DateTime time);
    }
}
