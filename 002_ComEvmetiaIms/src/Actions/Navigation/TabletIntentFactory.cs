/*
 * Builds the tablet versions of the profile and chat intents. A profile opens ContactsActivity and
 * a chat opens ChatsActivity instead of the single-screen handheld activities. The extra keys
 * ("ContactIdExtra", "contact_id", "chat_id", "navigate_from_notification") match those of
 * MobileIntentFactory, so a receiver sees the same extras whatever the device type.
 */
using Android.Content;
using Com.Evmetia.Ims.Screens.Contacts;
using Com.Evmetia.Ims.Screens.Chats;

namespace Com.Evmetia.Ims.Actions.Navigation
{
	/// <summary>
	/// Factory class for creating intents of some predefined actions.
	/// This class will factory these intents for tablets.
	/// </summary>
    class TabletIntentFactory : IntentFactory
	{
		public override Intent OpenProfile (Context context, int contactId)
		{
			Intent intent = new Intent (context, typeof(ContactsActivity));
			intent.PutExtra("ContactIdExtra", contactId);
			return intent;
		}

		public override Intent CreateChatIntentByContactId (Context context, 
            int contactId, 
            bool navigateFromNotification = false)
		{
            // Uses the same ChatsActivity target as CreateChatIntentByChatId, so the activity must
            // branch on whether "contact_id" or "chat_id" is present.
            Intent intent = new Intent(context, typeof(ChatsActivity));
            intent.PutExtra("contact_id", contactId);
            intent.PutExtra("navigate_from_notification", navigateFromNotification);
            return intent;
		}

        public override Intent CreateChatIntentByChatId(Context context, 
            int chatId,
            bool navigateFromNotification = false)
        {
            Intent intent = new Intent(context, typeof(ChatsActivity));
            intent.PutExtra("chat_id", chatId);
            intent.PutExtra("navigate_from_notification", navigateFromNotification);
            return intent;
        }
	}
}
