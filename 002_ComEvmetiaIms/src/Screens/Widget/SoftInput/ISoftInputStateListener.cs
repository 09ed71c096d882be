/*
 * Listener notified when soft keyboard visibility changes, with a forse flag.
 */
namespace Com.Evmetia.Ims.Screens.Widget.SoftInput
{
    public interface ISoftInputStateListener
    {
        void OnSoftInputStateChanged(bool isKeyboardVisible, bool forse);
    }
}
