/*
 * Actions a contacts list adapter can request from its fragment, all keyed by contact id except
 * OpenChatById.
 */
namespace Com.Evmetia.Ims.Screens.Contacts.Adapters
{
    public interface IFragmnetCallback
    {
        void OpenProfile(int contactId);
        void OpenChat(int contactId);
        void OpenChatById(int chatId);
        void SendFile(int contactId);
        void ChangeFavoriteStatus(int contactId, bool makeFavorite);
        void DeleteContact(int contactId);
        int GetProfileId();
    }
}
