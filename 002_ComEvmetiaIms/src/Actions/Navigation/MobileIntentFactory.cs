/*
 * Builds the Android intents that open a contact profile or a chat on handheld devices. The
 * profile intent targets ProfileActivity and carries the contact id under "ContactIdExtra". The
 * chat intents target ChatActivity and carry either "contact_id" or "chat_id", plus a
 * "navigate_from_notification" flag. The receiving activity has to read these same extra keys.
 */
using Android.Content;
using Com.Evmetia.Ims.Screens;
using Com.Evmetia.Ims.Screens.Chat;
using Android.Util;

namespace Com.Evmetia.Ims.Actions.Navigation
{
    /// <summary>
	/// Factory class for creating intents of some predefined actions.
	/// This class will factory these intents for handheld devices.
	/// </summary>
    class MobileIntentFactory : IntentFactory
    {
        public override Intent OpenProfile(Context context, int contactId)
        {
			Intent intent = new Intent (context, typeof(Com.Evmetia.Ims.Screens.Profile.ProfileActivity));
			intent.PutExtra("ContactIdExtra", contactId);
			return intent;
        }

        /// <summary>
        /// This method and CreateChatIntentByChatId differ only in the extra key, so the receiver
        /// can tell which kind of id it got by checking which key is present.
        /// </summary>
        public override Intent CreateChatIntentByContactId(Context context, int contactId, bool navigateFromNotification = false)
        {
            Intent intent = new Intent(context, typeof(ChatActivity));
            intent.PutExtra("contact_id", contactId);
            intent.PutExtra("navigate_from_notification", navigateFromNotification);
            return intent;
        }

        public override Intent CreateChatIntentByChatId(Context context, int chatId, bool navigateFromNotification = false)
        {
            Intent intent = new Intent(context, typeof(ChatActivity));
            intent.PutExtra("chat_id", chatId);
            intent.PutExtra("navigate_from_notification", navigateFromNotification);
            return intent;
        }
    }
}
