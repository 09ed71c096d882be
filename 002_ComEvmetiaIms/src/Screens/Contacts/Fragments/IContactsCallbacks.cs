/*
 * Callbacks a contacts fragment uses for profile opening and lookup.
 */
namespace Com.Evmetia.Ims.Screens.Contacts.Fragments
{
    public interface IContactsCallbacks
    {
        bool HasSpecificContactToOpen();
        void OpenProfile(int contactId);
        int GetProfileId();
    }
}
