namespace Com.Evmetia.Ims.Screens.Chat
{
    /// <summary>
    /// Chat fragments callbacks
    /// </summary>
    public interface IChatCallbacks
    {
        /// <summary>
        /// Call when panel state
        /// </summary>
        /// <param name="visible">Visibllity flag</param>
        void OnPanelStateChanged(bool visible);
        /// <summary>
        /// Call when chat loaded
        /// </summary>
        /// <param name="chatId">Chat id</param>
        void OnChatLoaded(int chatId);
        /// <summary>
        /// Call when user leave group chat
        /// </summary>
        /// <param name="chatId">Chat id</param>
        void OnLeaveGroupChat(int chatId);
    }
}
