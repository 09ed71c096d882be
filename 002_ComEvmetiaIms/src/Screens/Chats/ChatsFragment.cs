/*
 * Shows the recent-chats list and keeps it current by restarting a ChatsLoader whenever
 * chat-related events arrive. Each burst of events is collapsed into one restart on the UI
 * handler. The fragment and the loader share one set of ids for chats that were opened but were
 * missing from the loaded data, and every access to that set is locked. After each load on a
 * tablet, the fragment may open the first chat, report that there are no chats, or open another
 * chat when the current one has dropped out. A context menu marks a chat as read, hides it or
 * opens the contact's profile, and the database work is posted to a separate handler.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.Screens.Compose;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Chats.Adapters;
using Com.Evmetia.Ims.Screens.Widget.ContextDialogHelper;
using Java.Lang;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Models;
using LordaNix.Dto.Sync;
using Com.Evmetia.Ims.Managers;
using Android.App;
using Java.IO;
using Environment = Android.OS.Environment;
using Android.Graphics;
using Com.Evmetia.Ims.Screens.Chats.Wrappers;
using Com.Evmetia.Ims.Actions.Navigation;

namespace Com.Evmetia.Ims.Screens.Chats
{
	public class ChatsFragment : BaseFragment, Android.Support.V4.App.LoaderManager.ILoaderCallbacks
	{
		private const string OpenedEmptyChatsExtras = "OpenedEmptyChatsExtras";
		private const string ChatFirstLoadExtra = "ChatFirstLoadExtra";

		public event Action<int> RecentsChatsListItemClick = _ => { };
		private string _hideGroupChatString;
		private string _hideSigleChatString;
		private ChatsAdapter _chatsAdapter;
		private ListView _chatsList;
		private ProgressBar _progress;
		private ProgressBar _progressSpinner;
		private LinearLayout _noDialogsContent;
		private View _actionButton;
		private bool _firstLoad = true;
		/// <summary>
		/// Ids of chats that ChatFragment opened but that were missing from the loaded list.
		/// OnCreateLoader hands this same instance to ChatsLoader, which copies it on a background
		/// thread, so every change here is made under its lock.
		/// </summary>
		private HashSet<int> _openedEmptyChatIds = new HashSet<int>();
		private Action _restartLoaderAction;

		private IChatsCallbacks _chatsCallbacks;

		private ChatsLoader _chatsLoader;

		/// <summary>
		/// Set once the first chat has been opened on a tablet. It is saved and restored so the
		/// first chat is not reopened on its own after recreation.
		/// </summary>
		private bool _chatFirstLoad;
		private int _contextItemPosition;
		private Mono.EvmeTia.Core.BL.Models.Chat _contextChat;

		private TextView _contextDialogHeaderView;
       
		public override void OnAttach(Activity activity)
		{
			base.OnAttach(activity);
			_chatsCallbacks = activity as IChatsCallbacks; 
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Only tablets save this state in OnSaveInstanceState, so it is only restored on
			// tablets.
			if (savedInstanceState != null && EvmeTiaApplication.App.IsTablet)
			{
				IEnumerable<int> openedEmptyChatsExtras = CommonUtils.ConvertBundleList(savedInstanceState.GetIntegerArrayList(OpenedEmptyChatsExtras));
				foreach (var chatId in openedEmptyChatsExtras)
				{
					_openedEmptyChatIds.Add(chatId);
				}
				_chatFirstLoad = savedInstanceState.GetBoolean(ChatFirstLoadExtra);
			}
            _hideGroupChatString = Resources.GetString(Resource.String.chats_menu_hide_chat_group);
            _hideSigleChatString = Resources.GetString(Resource.String.chats_menu_hide_chat_single);
			_restartLoaderAction = () =>
			{
				// The restart is often run from a delayed post. The IsAdded check keeps it from
				// touching LoaderManager after the fragment is detached.
				if (IsAdded)
				{
					LoaderManager.RestartLoader(ChatsLoader.ID, null, this);
				}
			};
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			if (EvmeTiaApplication.App.IsTablet)
			{
				outState.PutIntegerArrayList(OpenedEmptyChatsExtras, CommonUtils.PrepareBundleList(_openedEmptyChatIds));
				outState.PutBoolean(ChatFirstLoadExtra, _chatFirstLoad);
			}
			base.OnSaveInstanceState(outState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) 
		{
			View listLayout = inflater.Inflate(Resource.Layout.layout_chats_list, container, false);

			_chatsList = listLayout.FindViewById<ListView>(Resource.Id.recent_chats_list_view);
			// The adapter receives the callbacks, a hook that registers each row for the context
			// menu, and the row click handler.
			_chatsAdapter = new ChatsAdapter(Activity, _chatsCallbacks, OnRegisterViewForContextMenu, OnItemClick);
			_chatsList.Adapter = _chatsAdapter;

			_progress = listLayout.FindViewById<ProgressBar>(Resource.Id.chats_loading_progress);
			_noDialogsContent = listLayout.FindViewById<LinearLayout>(Android.Resource.Id.Empty);

			_actionButton = listLayout.FindViewById(Resource.Id.recent_chats_actiion_button);
			(_actionButton as ImageView).SetImageResource(Resource.Drawable.ic_create_chat);
			_actionButton.Click += (s, o) => CreateNewChat();

			// The ListView shows _noDialogsContent in place of the list while the adapter is
			// empty.
			_chatsList.EmptyView = _noDialogsContent;

			return listLayout;
		}

		public override void OnActivityCreated (Bundle savedInstanceState) 
		{
			base.OnActivityCreated(savedInstanceState);
			SubscribeHandlers();
			// InitLoader reuses an existing loader with this ID when there is one. Otherwise it
			// calls OnCreateLoader.
			LoaderManager.InitLoader(ChatsLoader.ID, null, this);
		}

		#region Lifecycle

		public override void OnStart() 
		{
			base.OnStart();
			if (!EvmeTiaApplication.App.IsServiceConnected)
			{
				((SlidingFragmentActivity)Activity).ShowSpinner();
			}
			if (_chatsAdapter != null)
			{
				// Rows are redrawn on each start so they reflect changes made while the fragment
				// was stopped.
				_chatsAdapter.NotifyDataSetChanged();
			}
		}

		public override void OnStop()
		{
			base.OnStop();
		}

		public override void OnDestroyView()
		{
			RecentsChatsListItemClick = null;
			UnSubscribeHandlers();
			// Subscriptions from OnActivityCreated are removed here. Any pending debounced restart
			// is cancelled so it does not fire against a destroyed view.
			_uiHandler.RemoveCallbacks(_restartLoaderAction);
			base.OnDestroyView();
		}

		#endregion Lifecycle

		#region Handlers

		private void AppOnServiceStatusChanged(bool connected)
		{
			SafeCallOnUi(() =>
				{
					if (connected) 
					{
						((SlidingFragmentActivity)Activity).HideSpinner();
					}
					else 
					{
						((SlidingFragmentActivity)Activity).ShowSpinner();
					}
				});
		}

		#endregion

		#region Public methods

		public void OnPanelStateChanged(bool visible)
		{
			// The create-chat button is hidden while the chat panel is open.
			_actionButton.Visibility = visible ? ViewStates.Gone : ViewStates.Visible;
		}

		public void CreateNewChat()
		{
			ComposeActivity.SelectParticipants(Activity, -1);
		}

		public void RemoveEmptyChat(int chatId)
		{
			lock (_openedEmptyChatIds)
			{
				_openedEmptyChatIds.Remove(chatId);
			}
			// Runs the restart at once rather than through restartLoader, so the group chat that
			// was left disappears from the list without the 100 ms delay.
			_restartLoaderAction();
		}

		public void OnChatLoaded(int chatId)
		{
			// The chat is treated as missing when no load has finished yet, when the loaded data
			// lacks its id, or when the adapter is null. Example: chat 42, just opened and absent
			// from the list, is added to the set and a reload is started so the next query
			// receives id 42.
			if (_chatsLoader == null || !_chatsLoader.HasChat(chatId) || _chatsAdapter == null)
			{
				lock (_openedEmptyChatIds)
				{
					_openedEmptyChatIds.Add(chatId);
				}
				_restartLoaderAction();
			} else
			{
				_chatsAdapter.NotifyDataSetChanged();
			}

		}

		#endregion Public methods

		#region LoaderManager.ILoaderCallbacks

		public Android.Support.V4.Content.Loader OnCreateLoader(int id, Bundle args) 
		{
			return new ChatsLoader(Activity, _openedEmptyChatIds);
		}

		public void OnLoaderReset (Android.Support.V4.Content.Loader loader) {}

		public void OnLoadFinished (Android.Support.V4.Content.Loader loader, Java.Lang.Object data) 
		{
			_chatsLoader = (ChatsLoader)loader;
			// The count is taken before SetData so the tablet logic can tell whether the list has
			// shrunk.
			int previousCount = _chatsAdapter.Count;
			_chatsAdapter.SetData(_chatsLoader);
			// The first finished load swaps the progress bar for the list. Later loads notify the
			// adapter.
			if (_firstLoad) 
			{
				_firstLoad = false;
				_progress.Visibility = ViewStates.Gone;
				_chatsList.Visibility = ViewStates.Visible;
			} 
			else
			{
				_chatsAdapter.NotifyDataSetChanged();
			}
			if (EvmeTiaApplication.App.IsTablet)
			{
				// This auto-opens the first chat once, and only when the activity has no specific
				// chat or contact to show.
				if (!_chatsCallbacks.HasSpecificChatToOpen() && !_chatFirstLoad && _chatsAdapter.Count > 0)
				{
					_chatFirstLoad = true;
					_chatsCallbacks.OpenChat(_chatsLoader.GetEntity(0));
				}
				else if (_chatsAdapter.Count == 0)
				{
					_chatsCallbacks.NoChats();
				}
				else if (previousCount > _chatsAdapter.Count && _chatsLoader.GetChatById(_chatsCallbacks.GetCurrentChatId()) == null) 
				{
					_chatsCallbacks.OpenChat(_chatsLoader.GetEntity(0));
				}
			}
		}

		#endregion LoaderManager.ILoaderCallbacks

		#region Handlers initialaization

		private void SubscribeHandlers()
		{
			EventBusSubscriber.Subscribe<ContactChangeEvent, ContactChangeEventArgs>(OnContactChange);
			EventBusSubscriber.Subscribe<ContactStatusEvent, ContactStatusEventArgs>(OnContactStatusChange);
			EventBusSubscriber.Subscribe<MessageAriveEvent, MessageArivedEventArgs>(OnMessageArrived);
			EventBusSubscriber.Subscribe<MessagePreSendEvent, MessagePreSendEventArgs>(OnMessagePreSend);
			EventBusSubscriber.Subscribe<MessageModificationEvent, MessageModificationEventArgs>(OnMessageModified);
			EventBusSubscriber.Subscribe<MessageReadEvent, MessageReadEventArgs>(OnMessageRead);
			EventBusSubscriber.Subscribe<ChatUpdateEvent, ChatUpdateEventArgs>(OnChatUpdated);

			EvmeTiaApplication.App.ServiceStatusChanged += AppOnServiceStatusChanged;
		}

		private void UnSubscribeHandlers()
		{
			EventBusSubscriber.UnSubscribe<ContactChangeEvent, ContactChangeEventArgs>(OnContactChange);
			EventBusSubscriber.UnSubscribe<ContactStatusEvent, ContactStatusEventArgs>(OnContactStatusChange);
			EventBusSubscriber.UnSubscribe<MessageAriveEvent, MessageArivedEventArgs>(OnMessageArrived);
			EventBusSubscriber.UnSubscribe<MessagePreSendEvent, MessagePreSendEventArgs>(OnMessagePreSend);
			EventBusSubscriber.UnSubscribe<MessageModificationEvent, MessageModificationEventArgs>(OnMessageModified);
			EventBusSubscriber.UnSubscribe<MessageReadEvent, MessageReadEventArgs>(OnMessageRead);
			EventBusSubscriber.UnSubscribe<ChatUpdateEvent, ChatUpdateEventArgs>(OnChatUpdated);

			EvmeTiaApplication.App.ServiceStatusChanged -= AppOnServiceStatusChanged;
		}

		#endregion

		#region Context menu

        /// <summary>
        /// A callback invoked when a list item is available, allowing it to be registered for
        /// a context menu or not
        /// </summary>
        /// <param name="view">Several view which can potentially be registered for a context menu</param>
        private void OnRegisterViewForContextMenu(View view)
        {
            // Lets the list rows trigger OnCreateContextMenu on a long press.
            RegisterForContextMenu(view);
        }   

        public override void OnCreateContextMenu(IContextMenu menu, View v,
            IContextMenuContextMenuInfo menuInfo)
        {
            // The row position comes from the wrapper kept in the view's Tag. The chat is stored
            // in _contextChat because OnContextItemSelected runs later and has no view to read.
            _contextItemPosition = ((ChatsListItemWrapper) v.Tag).Position;
            var currentChat = _chatsLoader.GetEntity(_contextItemPosition);
            _contextChat = currentChat;
            var menuId = currentChat.IsGroup ? Resource.Menu.recent_chats_group_context_menu : Resource.Menu.recent_chats_single_context_menu;

            Activity.MenuInflater.Inflate(menuId, menu);

            // "Mark as read" is removed when the chat has no unread messages.
            if (currentChat.UnreadMessagesCount == 0) 
            {
                menu.RemoveItem(Resource.Id.mark_as_read);
            }
            // Lollipop and later show the chat name as a plain header title. Older versions get a
            // custom header view.
            if(UIUtils.IsLollipop)
            {
                menu.SetHeaderTitle(currentChat.Name);
            }
            else
            {
                _contextDialogHeaderView = new ContextDialogHelperView(Activity);
                _contextDialogHeaderView.Text = currentChat.Name;
                menu.SetHeaderView(_contextDialogHeaderView);
            }
        }

        public override bool OnContextItemSelected(IMenuItem item)
        {
			var chat = _contextChat;
			if (item.ItemId == Resource.Id.view_contact)
			{
				// Profiles are opened only for one-to-one chats, from the first participant. The
				// item is reported as handled for group chats too.
				if (chat.Type == ChatType.SinglePersonChat)
				{
					StartActivity(IntentFactory.Instance.OpenProfile(Activity, chat.Participants[0].Contact.ID));
				}
				return true;
			}
			if (item.ItemId == Resource.Id.mark_as_read) 
			{
				// Marking as read and cancelling the notification are posted to the Db handler, so
				// they run there and not on the UI thread.
				var handler = HandlerPool.Instance.GetHandler(HandlerPool.Type.Db);
				handler.Post(() => 
                {
					EvmeTiaApplication.App.Core.Message.MarkAllChatMessagesAsRead(chat.ID);
					EvmeTiaApplication.App.NotificationManager.CancelChatMessageNotification(chat.ID);
                });
				return true;
			} 
			if (item.ItemId == Resource.Id.hide_chat || item.ItemId == Resource.Id.hide_group_chat) 
			{
				// Dropped from the opened-empty set so the hidden chat does not come back as
				// an empty entry on the next load. This runs on the UI thread, under the lock
				// the loader takes when it copies the set.
				lock (_openedEmptyChatIds)
				{
					_openedEmptyChatIds.Remove(chat.ID);
				}
				var handler = HandlerPool.Instance.GetHandler(HandlerPool.Type.Db);
                handler.Post(() =>
                {
					// The chat history is removed up to the current UTC time.
					EvmeTiaApplication.App.Core.Message.RemoveChatHistory(chat.ID, DateTime.UtcNow);
					EvmeTiaApplication.App.NotificationManager.CancelChatMessageNotification(chat.ID);
                });
				return true;
			}
            return base.OnContextItemSelected(item);
        }

        #endregion Context menu

        private void OnItemClick(object sender, EventArgs e)
        {
			// Same lookup as the context menu: the row position in the Tag indexes the loader's
			// data.
			var o = _chatsLoader.GetEntity(((ChatsListItemWrapper)((View)sender).Tag).Position);
            _chatsCallbacks.OpenChat(o);
        }

        #region IEventBus

        public void OnContactChange(ContactChangeEventArgs args)
        {
            restartLoader();
        }

        public void OnContactStatusChange(ContactStatusEventArgs args) 
        {
            restartLoader();
        }

        public void OnMessageArrived(MessageArivedEventArgs args)
        {
            restartLoader();
        }

        public void OnMessagePreSend(MessagePreSendEventArgs args)
        {
            restartLoader();
        }

        public void OnMessageModified(MessageModificationEventArgs args)
        {
            restartLoader();
        }

        public void OnMessageRead(MessageReadEventArgs args) 
        {
            // Only reads made on this device change the list, so other read receipts are ignored.
            if (args.ReadByMe)
            {
                restartLoader();
            }
        }
        public void OnChatUpdated(ChatUpdateEventArgs args) 
        {
            restartLoader();
        }

        #endregion

        #region Private methods

        private void restartLoader() 
        {
            // Debounces reloads. Each event cancels the pending restart and schedules a new one
            // 100 ms later, so ten events arriving 20 ms apart cause one restart, 100 ms after the
            // last event.
            _uiHandler.RemoveCallbacks(_restartLoaderAction);
            _uiHandler.PostDelayed(_restartLoaderAction, 100);
        }

        #endregion Private methods
	}

	public class ChatsLoader : DataLoader<Mono.EvmeTia.Core.BL.Models.Chat>
	{
		public new const int ID = 6235;
		public new const string Tag = "ChatsLoader";
		/// <summary>
		/// This is the set instance owned by ChatsFragment, not a copy. The fragment changes it
		/// under its lock.
		/// </summary>
		private HashSet<int> _openedChatId;

		public ChatsLoader(Context context, HashSet<int> openedChatId) : base(context) 
		{
			_openedChatId = openedChatId;
		}

		public bool HasChat(int chatId)
		{
			// Linear scan of the last loaded data for a chat with this id.
			return _data.Where(ch => ch.ID == chatId).Count() > 0;
		} 

		public Mono.EvmeTia.Core.BL.Models.Chat GetChatById(int chatId)
		{
			var entries = _data.Where(ch => ch.ID == chatId);
			// Returns the first chat with this id, or null when none is present. ChatsFragment
			// relies on the null to detect that the current chat has left the list.
			return entries.Count() > 0 ? entries.ElementAt<Mono.EvmeTia.Core.BL.Models.Chat>(0) : null;
		}

		protected override IEnumerable<Mono.EvmeTia.Core.BL.Models.Chat> LoadQueryableInBackground() 
		{
			HashSet<int> openedChatIds;
			// The set is copied under the lock, so the UI thread can add or remove ids while
			// GetRecentChats runs on the copy.
			lock (_openedChatId)
			{
				openedChatIds = new HashSet<int>(_openedChatId);
			}
			return EvmeTiaApplication.App.Core.Chat.GetRecentChats(openedChatIds, false);
		}
	}
}
