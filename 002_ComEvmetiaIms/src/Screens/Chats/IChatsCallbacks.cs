using Mono.EvmeTia.Core.BL.Models;


namespace Com.Evmetia.Ims.Screens.Chats
{
    public interface IChatsCallbacks
    {
        /// <summary>
        /// Tells the list whether a specific chat is waiting to be opened.
        /// </summary>
        bool HasSpecificChatToOpen();
        void OpenChat(Mono.EvmeTia.Core.BL.Models.Chat chat);
        /// <summary>
        /// Called when the chat list holds no chats.
        /// </summary>
        void NoChats();
        /// <summary>
        /// Gets the current chat identifier. Impliments selected chats for to phones. Allows cached opened chat
        /// </summary>
        /// <returns></returns>
        int GetCurrentChatId();
    }
}
