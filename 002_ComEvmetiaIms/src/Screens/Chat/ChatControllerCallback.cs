using Mono.EvmeTia.Core.BL.Events;


namespace Com.Evmetia.Ims.Screens.Chat
{
    /// <summary>
    /// Manages callbacks from controller to views
    /// </summary>
    public interface ChatControllerCallback
    {
        /// <summary>
        /// Fires when contact status changed. Only if contact is opened by user
        /// </summary>
        void OnContactStatusChanged(ContactStatusEventArgs args);

        /// <summary>
        ///     Fires when message arrives
        /// </summary>
        void OnMessageArrived(MessageArivedEventArgs args);

        /// <summary>
        /// Raised when user start or stop typing.
        /// </summary>
        void OnChatTypingNotification(ChatTypingEventArgs args);

        /// <summary>
        ///     Fires when chat loaded async using @see ChatLoader
        /// </summary>
        void OnChatLoaded(ChatLoader loader, bool firstLoad);

        /// <summary>
        ///     Fires when messages loaded async using @see MessagesLoader
        /// </summary>
        /// <param name="loader">
        ///     Loader instance
        ///     Loaded messages
        /// </param>
        /// <param name="firstLoad">
        ///     If <c>true</c> [first load].
        /// </param>
        void OnMessagesLoaded(MessagesLoader loader, bool firstLoad, bool canLoadMore);

        /// <summary>
        /// Lets the controller check that the fragment is still added before it touches views.
        /// </summary>
        bool IsFragmentAdded();
        /// <summary>
        /// Runs the action on the UI thread; the implementer decides what happens if the view is
        /// gone.
        /// </summary>
        void SafeCallOnUI(System.Action action);
    }
}
