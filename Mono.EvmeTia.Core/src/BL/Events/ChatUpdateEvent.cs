/*
 * Event published with a Chat and the kind of update. ClearedChat and ChatHistoryDeleted both
 * equal 6, so a switch cannot have separate cases for them.
 */
using Mono.EvmeTia.Core.BL.Models;

namespace Mono.EvmeTia.Core.BL.Events
{
    public class ChatUpdateEventArgs : ICryEventArgs
    {
        #region Properties

        /// <summary>
        /// Тип изменения чата
        /// </summary>
        public enum ChatUpdateType
        { AddContact, DeleteContact, AddContacts, DeleteContacts, DeleteChat, UpdateChat, ChatHistoryDeleted,
          ChangedChatMessages,
          // The name the app uses for ChatHistoryDeleted.
          ClearedChat = ChatHistoryDeleted }

        public Chat Chat { get; set; }
        public ChatUpdateType Type { get; set; }

        #endregion


    }

    public class ChatUpdateEvent : CryEvent<ChatUpdateEventArgs>
    {
    }
}
