/*
 * Hosts the recent-chats screen: a ChatsFragment list and, on tablets, a ChatFragment beside it. A
 * chat picked in the list reaches OpenChat, which loads it into the side fragment on tablets and
 * starts ChatActivity on phones. The list fragment calls back here to ask for the current chat id
 * and to report panel changes. This activity passes chat-loaded and leave-group notices back to
 * the list. Because the activity is single-task, a relaunch arrives in OnNewIntent, which resolves
 * the intent again and reloads the side chat from its extras.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Managers;
using Mono.EvmeTia.Core.BL.Models;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.Screens.Chat;
using Com.Evmetia.Ims.Screens.Compose;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Chats.Adapters;
using Com.Evmetia.Ims.Screens.Widget.ContextDialogHelper;
using Mono.EvmeTia.Core.BL.Events;
using LordaNix.Dto.Sync;
using Com.Evmetia.Ims.Actions.Navigation;
namespace Com.Evmetia.Ims.Screens.Chats
{
	[Activity(Theme = "@style/Theme.EvmeTia.NoActionBar.Light",  LaunchMode = LaunchMode.SingleTask, Label = "@string/recent_chats_activity_label", WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysHidden)]
	public class ChatsActivity : ChatBaseActivity, IChatsCallbacks, IChatCallbacks
	{
		public const string ContactRequestExtra = "contact_request_extra";

		private ChatsFragment _chatsFragment;
		private ChatFragment _chatFragment;

		private bool _isPaused;

		public static void Open(Activity activity)
		{
			activity.StartActivity(typeof(ChatsActivity));
		}

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState, Resource.Layout.layout_chats);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_menu);
			_chatsFragment = (ChatsFragment)SupportFragmentManager.FindFragmentById(Resource.Id.chats_fragment);
			// _chatFragment stays null on phones, and the null checks in OnBackPressed and
			// GetCurrentChatId depend on that.
			if (EvmeTiaApplication.App.IsTablet)
			{
				_chatFragment = (ChatFragment)SupportFragmentManager.FindFragmentById(Resource.Id.chat_fragment);
				// Launch extras reach the chat fragment only on a fresh start. When the activity
				// is recreated from saved state, they are not applied again.
				if (Intent.Extras != null && savedInstanceState == null)
				{
					_chatFragment.Init(Intent.Extras);
				}
			}
		}

		public override void OnBackPressed()
		{
			// The chat fragment gets the first chance to consume Back, for example by closing an
			// open panel, before the normal back handling runs.
			if (_chatFragment != null && _chatFragment.HandlePanelIfNeeded())
			{
				return;
			}
            base.OnBackPressed();
		}

		#region Lifecycle

		protected override void OnPause() 
		{
			base.OnPause();
			// OnPanelStateChanged reads this flag so it runs no fragment transaction while the
			// activity is paused.
			_isPaused = true;
		}

		protected override void OnResume() 
		{
			base.OnResume();
			_isPaused = false;
		}

		protected override void OnNewIntent(Intent intent)
		{
			base.OnNewIntent(intent);
			// Replacing Intent makes ResolveIntent and the extras check below read the new intent
			// rather than the one that first launched the activity.
			Intent = intent;
			ResolveIntent();
			if (EvmeTiaApplication.App.IsTablet && Intent.Extras != null)
			{
				_chatFragment.Init(Intent.Extras);
			}
		}

		protected override bool ResolveIntent()
		{
			var result = base.ResolveIntent();
			if (result && Intent.HasExtra(ContactRequestExtra))
			{
				// The extra is removed before the panel opens, so a later ResolveIntent on the
				// same intent does not open the panel a second time.
				Intent.RemoveExtra(ContactRequestExtra);
				OpenNotificationPanel();
			}
			return result;
		}

		
		#endregion Lifecycle

		#region IChatsCallbacks

		public void OpenChat(Mono.EvmeTia.Core.BL.Models.Chat chat)
		{
			if (EvmeTiaApplication.App.IsTablet)
			{
				// On tablets the chat loads into the side fragment from a bundle holding its id
				// and unread count. On phones ChatActivity receives the same two values.
				var args = new Bundle(1);
				args.PutInt("chat_id", chat.ID);
				args.PutInt("unread_messages_count", chat.UnreadMessagesCount);
				_chatFragment.Init(args);
			}
			else
			{
				ChatActivity.Open(this, chat.ID, chat.UnreadMessagesCount);
			}
		}

		public int GetCurrentChatId()
		{
			// -1 means there is no side chat fragment, as on phones.
			return _chatFragment != null ? _chatFragment.ChatId : -1;
		}

		public void OnPanelStateChanged(bool visible)
		{
			if (_isPaused)
			{
				return;
			}
			_chatsFragment.OnPanelStateChanged(visible);
			var transaction = SupportFragmentManager.BeginTransaction();
			// The list is hidden only in portrait while the panel is open, which gives the screen
			// to the chat. The title is cleared with it and restored when the list comes back.
			if (visible && EvmeTiaApplication.App.IsInPortraitMode())
			{
				transaction.Hide(_chatsFragment);
				SupportActionBar.Title = "";
			} else
			{
				transaction.Show(_chatsFragment);
				SupportActionBar.Title = GetString(Resource.String.activity_recent_chats_label);
			}
			transaction.Commit();
		}

		public void OnChatLoaded(int openedChatId)
		{
			_chatsFragment.OnChatLoaded(openedChatId);
		}

		public void OnLeaveGroupChat(int chatId)
		{
			_chatsFragment.RemoveEmptyChat(chatId);
		}

		public bool HasSpecificChatToOpen()
		{
			// True when the chatId or contactId field holds anything other than -1. ChatsFragment
			// then skips opening the first chat on its own.
			return chatId != -1 || contactId != -1;
		}

		public void NoChats()
		{
			_chatFragment.OnNoChats();
		}

		#endregion IChatsCallbacks
	}
}
