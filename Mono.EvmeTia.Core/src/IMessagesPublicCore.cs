/*
 * Reads, edits and deletes messages. Reading pages through a chat or queries by a delegate, status
 * changes go through message ids, history is removed up to a date, and a chat can be marked as
 * fully read.
 */
using Mono.EvmeTia.Core.BL.Models;
using System.Collections.Generic;
using System;
using Mono.EvmeTia.Core.BL.Transport;

namespace Mono.EvmeTia.Core
{
    public interface IMessagesPublicCore : ITransportCore, IDisposable
    {
        /// <summary>
        /// count defaults to the Chat.DefaultMessageCountToLoad constant and skip defaults to 0, so
        /// a call with only a chatId loads the first page.
        /// </summary>
        IEnumerable<Message>            GetMessages                         (int chatId, int count = Chat.DefaultMessageCountToLoad, int skip = 0);
        IEnumerable<Message>            GetExtendedMessages                 (int chatId, int count = Chat.DefaultMessageCountToLoad, int skip = 0);
        void                            SetReadMessageStatus                (int msgId);
        void                            SetUndeliveredMessageStatus         (int msgId);
        /// <summary>
        /// Looks up a message by an int hash, the same kind of int that ISyncMessageCore passes as
        /// messageHashes.
        /// </summary>
        Message                         FindMessageByHashCode               (int hashCode);
        int                             GetUnreadMessagesCount              ();
        /// <summary>
        /// Both overloads take a UTC cut-off date: this one is limited to one chat and returns an
        /// int, while the other takes no chat id and returns nothing.
        /// </summary>
        int                             RemoveChatHistory                   (int chatId, DateTime toUtcDate);
        void                            RemoveChatHistory                   (DateTime toUtcDate);
        /// <summary>
        /// Returns the edited Message.
        /// </summary>
        Message                         EditMessage                         (int msgId, string text);
        /// <summary>
        /// Deletes the messages: in a full chat they are marked deleted and sent to the peers.
        /// </summary>
        void                            RemoveMessages                      (int chatId, IEnumerable<int> msgIds);
        /// <summary>
        /// Takes a plain delegate, the same parameter type as the obsolete
        /// IMessageDao.GetExternalChatMessagesCursor.
        /// </summary>
        IEnumerable<Message>            GetExtendedMessagesCursor           (Func<Message, bool> query);

        void                            MarkAllChatMessagesAsRead           (int chatId);
    }
}
