/*
 * Callback reporting that a contact's profile has been loaded.
 */
namespace Com.Evmetia.Ims.Screens.Profile
{
    public interface IProfileCallbacks
    {
        void OpenProfileLoaded(int contactId);
    }
}
