using Android.OS;

namespace Com.Evmetia.Ims.Screen.BaseComponents
{
	/// <summary>
	/// Sliding activity that can be asked to show a chat: the intent names it by "chat_id" or by
	/// "contact_id" (-1 when absent).
	/// </summary>
	public class ChatBaseActivity : SlidingFragmentActivity
	{
		protected int chatId = -1;
		protected int contactId = -1;

		protected void OnCreate(Bundle savedInstanceState, int layoutResId)
		{
			OnCreate(savedInstanceState, layoutResId, null);
			ResolveIntent();
		}

		/// <summary>
		/// Reads the chat or contact to show from the current intent. False when the intent has no
		/// extras.
		/// </summary>
		protected virtual bool ResolveIntent()
		{
			chatId = -1;
			contactId = -1;
			if (Intent == null || Intent.Extras == null)
			{
				return false;
			}

			chatId = Intent.GetIntExtra("chat_id", -1);
			contactId = Intent.GetIntExtra("contact_id", -1);
			return true;
		}

		/// <summary>
		/// The contact requests live in the sliding menu, so the panel is the opened menu.
		/// </summary>
		protected void OpenNotificationPanel()
		{
			OpenMenu();
		}
	}
}
