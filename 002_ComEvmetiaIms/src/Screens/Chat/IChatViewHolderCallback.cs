/*
 * Callback raised by a chat view holder when edit mode is disabled.
 */
namespace Com.Evmetia.Ims.Screens.Chat
{
    public interface IChatViewHolderCallback
    {
        void OnEditModeDisabled();
    }
}
