/*
 * Hosts one ChatFragment for the phone chat screen and keeps it in _chatFragment. On a fresh start
 * the fragment is created from the launch intent's extras. After a restore it is found again by
 * tag. A later intent is passed to the same fragment through Init, and Back lets the fragment
 * close a panel before the screen is left.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.Screens.Chats;

namespace Com.Evmetia.Ims.Screens.Chat
{
	/// <summary>
	/// Phone chat screen: holds one ChatFragment that gets the intent's extras (chat_id or
	/// contact_id, unread_messages_count). Opened from a notification, Back leads to the recent
	/// chats.
	/// </summary>
	[Activity(Theme = "@style/Theme.EvmeTia", WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysHidden)]
	public class ChatActivity : CloseableFragmentActivity, IChatCallbacks
	{
		/// <summary>
		/// The same tag is used when adding and when finding the fragment. Changing one without the
		/// other loses the fragment after a restore.
		/// </summary>
		private const string FragmentTag = "ChatFragment";

		private ChatFragment _chatFragment;

		public static void Open(Activity activity, int chatId, int unreadMessagesCount)
		{
			var intent = new Intent(activity, typeof(ChatActivity));
			intent.PutExtra("chat_id", chatId);
			intent.PutExtra("unread_messages_count", unreadMessagesCount);
			activity.StartActivity(intent);
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.activity_single_fragment);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			// After a restore the fragment manager has already re-added the fragment, so adding it
			// again would stack a second ChatFragment in the container.
			if (savedInstanceState == null)
			{
				_chatFragment = new ChatFragment();
				_chatFragment.Arguments = Intent.Extras;
				SupportFragmentManager.BeginTransaction().Add(Resource.Id.root_container, _chatFragment, FragmentTag).Commit();
			}
			else
			{
				_chatFragment = (ChatFragment)SupportFragmentManager.FindFragmentByTag(FragmentTag);
			}
		}

		protected override void OnNewIntent(Intent intent)
		{
			base.OnNewIntent(intent);
			// Replaces the stored intent so that OnBackPressed reads the
			// navigate_from_notification flag of the latest launch, not the first one.
			Intent = intent;
			if (intent.Extras != null)
			{
				_chatFragment.Init(intent.Extras);
			}
		}

		public override void OnBackPressed()
		{
			if (_chatFragment != null && _chatFragment.HandlePanelIfNeeded())
			{
				return;
			}
			if (Intent.GetBooleanExtra("navigate_from_notification", false))
			{
				ChatsActivity.Open(this);
			}
			base.OnBackPressed();
		}

		#region IChatCallbacks

		public void OnPanelStateChanged(bool visible)
		{
		}

		public void OnChatLoaded(int chatId)
		{
		}

		/// <summary>
		/// The chat is gone, so the screen closes.
		/// </summary>
		public void OnLeaveGroupChat(int chatId)
		{
			Finish();
		}

		#endregion IChatCallbacks
	}
}
