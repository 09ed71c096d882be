/*
 * Runs the conversation screen by wiring the message list, the composer panel, soft keyboard
 * detection and the file and camera pickers to a ChatController. OnCreateView builds the
 * controllers and routes the panel's events. OnActivityCreated then runs Init from saved state, a
 * deferred Init or the arguments. Init passes a chat id or contact id to the controller, which
 * calls back OnChatLoaded and OnMessagesLoaded; these fill the adapter, set the scroll position
 * and report read messages. _isResumed, set in OnResume and OnPause, decides whether messages are
 * marked read, and _isLoadingMore links a scroll to the top with the next page load.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.Screens.Chat.Adapters;
using Com.Evmetia.Ims.Screens.Chat.Binders;
using Com.Evmetia.Ims.Screens.Compose;
using Com.Evmetia.Ims.Screens.Widget.SoftInput;
using Com.Evmetia.Ims.Utilities;
using Com.Evmetia.Ims.Utilities.FileUtilities;
using LordaNix.Dto;
using Mono.EvmeTia.Core.BL.Events;
using Message = Mono.EvmeTia.Core.BL.Models.Message;
using SpecialIds = Mono.EvmeTia.Core.BL.Models.SpecialIds;

namespace Com.Evmetia.Ims.Screens.Chat
{
	/// <summary>
	/// The conversation screen: the message list, the composer with its action panel, and the
	/// chat controller that loads the chat and its messages. The chat comes from Init (keys
	/// chat_id or contact_id, and unread_messages_count) or from the fragment's arguments.
	/// </summary>
	public class ChatFragment : BaseFragment, ChatControllerCallback, IChatViewHolderCallback, AbsListView.IOnScrollListener
	{
		/// <summary>
		/// These keys are read by Init; ChatIdExtra is also written by OnSaveInstanceState, so a
		/// recreated fragment reopens the chat it had.
		/// </summary>
		private const string ChatIdExtra = "chat_id";
		private const string ContactIdExtra = "contact_id";
		private const string UnreadMessagesCountExtra = "unread_messages_count";

		/// <summary>
		/// Stays null when the activity does not implement IChatCallbacks, so every use checks for
		/// null first.
		/// </summary>
		private IChatCallbacks _chatCallbacks;
		private ChatController _chatController;
		private ChatPanelController _panelController;
		private SoftInputController _softInputController;
		private ChatMessagesAdapter _adapter;
		private ListView _messagesList;
		private FileController _fileController;
		private PictureController _pictureController;
		/// <summary>
		/// Made before the camera starts and read in OnActivityResult, because the camera result
		/// gives no path of its own; cleared once the photo is sent.
		/// </summary>
		private Android.Net.Uri _photoUri;

		private Mono.EvmeTia.Core.BL.Models.Chat _chat;
		/// <summary>
		/// Arguments of an Init that came before the view existed.
		/// </summary>
		private Bundle _pendingArgs;
		private bool _isResumed;
		/// <summary>
		/// Set from the last OnMessagesLoaded; while false, scrolling to the top requests nothing.
		/// </summary>
		private bool _canLoadMore;
		/// <summary>
		/// OnScroll fires many times while the top row is visible; this flag lets only one older
		/// page be requested until it arrives. It also tells OnMessagesLoaded to keep the position
		/// rather than jump to the bottom.
		/// </summary>
		private bool _isLoadingMore;
		/// <summary>
		/// The message whose context menu is open, held until an item is picked and then cleared.
		/// </summary>
		private Message _contextMessage;
		/// <summary>
		/// Received messages already reported as read; the loaded copies keep their old status
		/// until the next query, so they are not reported twice.
		/// </summary>
		private readonly HashSet<int> _markedReadIds = new HashSet<int>();

		private int _chatId = -1;

		/// <summary>
		/// The chat shown, -1 while none is loaded.
		/// </summary>
		public int ChatId
		{
			get { return _chatId; }
		}

		public override void OnAttach(Activity activity)
		{
			base.OnAttach(activity);
			_chatCallbacks = activity as IChatCallbacks;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.layout_chat, container, false);

			// Init checks this field, so any Init that arrives before this point is deferred.
			_chatController = new ChatController(Activity, this, LoaderManager);
			_fileController = new FileController(this);
			_pictureController = new PictureController(this);

			// RegisterForContextMenu is passed so that each newly inflated row gets a context
			// menu.
			_adapter = new ChatMessagesAdapter(Activity, _chatController, RegisterForContextMenu);
			// -1 matches no message id, so no balloon starts marked as edited.
			_adapter.Settings.EditedMessageId = -1;
			_messagesList = view.FindViewById<ListView>(Resource.Id.chat_messages_list);
			_messagesList.Adapter = _adapter;
			_messagesList.SetOnScrollListener(this);

			_softInputController = new SoftInputController(Activity);
			view.FindViewById<LinearLayoutSoftKeyboardDetector>(Resource.Id.chat_root).SetSoftInputController(_softInputController);

			_panelController = new ChatPanelController(Activity, view, _softInputController, this, savedInstanceState);
			_panelController.SendButtonClick += _chatController.SendMessage;
			_panelController.EditButtonClick += OnEditMessage;
			_panelController.TypingEvent += _chatController.SendTypingNotification;
			_panelController.SendFile += _fileController.GetFileGallery;
			_panelController.Photo += TakePhoto;
			_panelController.AddToChat += AddToChat;
			_panelController.KeyboardStateChanged += OnKeyboardStateChanged;

			return view;
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			// A recreated fragment shows the chat it had; otherwise the pending Init or the
			// arguments decide.
			var args = savedInstanceState != null && savedInstanceState.ContainsKey(ChatIdExtra) ? savedInstanceState : (_pendingArgs ?? Arguments);
			// Cleared so a deferred Init is replayed only once.
			_pendingArgs = null;
			if (args != null)
			{
				Init(args);
			}
		}

		#region Lifecycle

		public override void OnResume()
		{
			base.OnResume();
			_isResumed = true;
			_panelController.OnFragmentResumed();
			_chatController.SetChatActiveState(true);
			MarkMessagesAsRead();
		}

		public override void OnPause()
		{
			base.OnPause();
			_isResumed = false;
			_panelController.OnFragmentPaused();
			_chatController.SetChatActiveState(false);
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			// Only a loaded positive id is saved; otherwise the key is absent and the next
			// OnActivityCreated falls back to the arguments.
			if (_chatId > 0)
			{
				outState.PutInt(ChatIdExtra, _chatId);
			}
			if (_panelController != null)
			{
				_panelController.OnSaveInstanceState(outState);
			}
		}

		public override void OnDestroyView()
		{
			_chatController.UnSubscribeHandlers();
			_panelController.OnDestroy();
			base.OnDestroyView();
		}

		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// A cancelled picker or camera sends nothing, and _photoUri stays set.
			if (resultCode != (int)Result.Ok)
			{
				return;
			}
			if (requestCode == FileController.RequestCodeGetFile && data != null && data.Data != null)
			{
				// The picker returns a content URI, which FileUtils turns into a file path for
				// sending.
				_chatController.SendFile(FileUtils.GetFilePath(Activity, data.Data));
			}
			else if (requestCode == PictureController.RequestCodeTakePicture && _photoUri != null)
			{
				_chatController.SendFile(_photoUri.Path);
				_photoUri = null;
			}
		}

		#endregion Lifecycle

		#region Public methods

		/// <summary>
		/// Shows the chat named by chat_id, or the chat with the contact named by contact_id.
		/// </summary>
		public void Init(Bundle args)
		{
			// Before OnCreateView there is no controller; OnActivityCreated replays the stored
			// arguments.
			if (_chatController == null)
			{
				_pendingArgs = args;
				return;
			}
			// Missing keys give -1 and 0. A positive chat id wins over a contact id. If neither is
			// positive, only the panel and typing notice are reset and _chatId keeps its old
			// value.
			int chatId = args.GetInt(ChatIdExtra, -1);
			int contactId = args.GetInt(ContactIdExtra, -1);
			int unreadMessagesCount = args.GetInt(UnreadMessagesCountExtra, 0);

			// Clears any edit mode and typing notice left over from the previous chat.
			_panelController.SetNormalMode();
			_panelController.SetVisible(true);
			_adapter.SetTyping(null);
			if (chatId > 0)
			{
				_chatId = chatId;
				_chatController.SetChatID(chatId, unreadMessagesCount);
			}
			else if (contactId > 0)
			{
				// Stays -1 until OnChatLoaded learns the chat's id.
				_chatId = -1;
				_chatController.SetContactId(contactId);
			}
		}

		/// <summary>
		/// Back closes the edit mode or the action panel first; true when it did.
		/// </summary>
		public bool HandlePanelIfNeeded()
		{
			// Returns false before the view exists.
			return _panelController != null && _panelController.HandlePanelIfNeeded();
		}

		/// <summary>
		/// The list has no chats (tablet pane): nothing is shown and nothing can be written.
		/// </summary>
		public void OnNoChats()
		{
			_chatId = -1;
			_chat = null;
			_adapter.SetChat(null);
			_adapter.SetData(null);
			_adapter.NotifyDataSetChanged();
			_panelController.SetVisible(false);
		}

		#endregion Public methods

		#region ChatControllerCallback

		public void OnContactStatusChanged(ContactStatusEventArgs args)
		{
			// A redraw lets the rows pick up the changed contact status.
			SafeCallOnUi(() => _adapter.NotifyDataSetChanged());
		}

		public void OnMessageArrived(MessageArivedEventArgs args)
		{
			// A message from the typing contact ends the typing notice.
			SafeCallOnUi(() => _adapter.SetTyping(null));
		}

		public void OnChatTypingNotification(ChatTypingEventArgs args)
		{
			SafeCallOnUi(() =>
				{
					// Any typing state other than Typing hides the notice; SetTyping does not
					// redraw, so the redraw follows it.
					_adapter.SetTyping(args.TypingType == TypingMessage.IsTypingType.Typing ? args.From : null);
					_adapter.NotifyDataSetChanged();
				});
		}

		public void OnChatLoaded(ChatLoader loader, bool firstLoad)
		{
			// The loader is read at index 0 for the single chat; null means the chat no longer
			// exists.
			var chat = loader.GetEntity(0);
			if (chat == null)
			{
				// The chat is gone, e.g. the user left the group.
				if (_chatCallbacks != null && _chatId > 0)
				{
					_chatCallbacks.OnLeaveGroupChat(_chatId);
				}
				return;
			}
			_chat = chat;
			_chatId = chat.ID;
			_adapter.SetChat(chat);
			_adapter.NotifyDataSetChanged();
			if (!EvmeTiaApplication.App.IsTablet)
			{
				Activity.Title = chat.Name;
			}
			// Reapplies the active state now that the chat is known, matching whether the fragment
			// is resumed.
			_chatController.SetChatActiveState(_isResumed);
			if (firstLoad && _chatCallbacks != null)
			{
				// Only the first load is reported, not later reloads of the same chat.
				_chatCallbacks.OnChatLoaded(chat.ID);
			}
		}

		public void OnMessagesLoaded(MessagesLoader loader, bool firstLoad, bool canLoadMore)
		{
			// Captured before the data is replaced so the old top row can be found again.
			int previousCount = _adapter.MessagesCount;
			_adapter.SetData(loader);
			_adapter.NotifyDataSetChanged();
			_canLoadMore = canLoadMore;
			if (_isLoadingMore)
			{
				// Older messages came in above: the row seen before stays in place.
				_isLoadingMore = false;
				// With 20 messages before and 35 after, selection 15 puts the row that was first
				// back at the top; Max keeps the index at 0 or above if the list shrank.
				_messagesList.SetSelection(Math.Max(0, _adapter.MessagesCount - previousCount));
			}
			else
			{
				// Count - 1 is the typing row, always last, so the list shows the newest messages.
				_messagesList.SetSelection(_adapter.Count - 1);
			}
			// Runs after the data is swapped so newly loaded received messages are reported.
			MarkMessagesAsRead();
		}

		public bool IsFragmentAdded()
		{
			return IsAdded;
		}

		/// <summary>
		/// Bridges the callback's SafeCallOnUI name to the base class's SafeCallOnUi.
		/// </summary>
		public void SafeCallOnUI(Action action)
		{
			SafeCallOnUi(action);
		}

		#endregion ChatControllerCallback

		#region IChatViewHolderCallback

		public void OnEditModeDisabled()
		{
			// Without the redraw the balloon would stay marked as edited.
			_adapter.Settings.EditedMessageId = -1;
			_adapter.NotifyDataSetChanged();
		}

		#endregion IChatViewHolderCallback

		#region Context menu

		public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
		{
			var binder = v.Tag as BalloonViewBinder;
			// Rows without a balloon binder, such as the typing row, and deleted messages get the
			// default menu.
			if (binder == null || binder.BinderElement == null || binder.BinderElement.CurrentMessage.IsDeleted)
			{
				base.OnCreateContextMenu(menu, v, menuInfo);
				return;
			}
			_contextMessage = binder.BinderElement.CurrentMessage;
			Activity.MenuInflater.Inflate(Resource.Menu.chat_message_context_menu, menu);
			// Only own text messages can be edited.
			if (_contextMessage.From != SpecialIds.OwnerId || _contextMessage.IsFileMessage)
			{
				menu.RemoveItem(Resource.Id.chat_message_edit);
			}
		}

		public override bool OnContextItemSelected(IMenuItem item)
		{
			if (_contextMessage == null)
			{
				return base.OnContextItemSelected(item);
			}
			if (item.ItemId == Resource.Id.chat_message_edit)
			{
				// Set before the redraw so the edited balloon is drawn marked.
				_adapter.Settings.EditedMessageId = _contextMessage.ID;
				_panelController.SetEditMode(_contextMessage.ID, _contextMessage.Msg);
				_adapter.NotifyDataSetChanged();
				_contextMessage = null;
				return true;
			}
			if (item.ItemId == Resource.Id.chat_message_delete)
			{
				_chatController.RemoveMessage(_contextMessage);
				_contextMessage = null;
				return true;
			}
			return base.OnContextItemSelected(item);
		}

		#endregion Context menu

		#region AbsListView.IOnScrollListener

		public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
		{
			// Reaching the top of a full page asks for the next older page.
			if (firstVisibleItem == 0 && totalItemCount > 0 && _canLoadMore && !_isLoadingMore)
			{
				// Set before the call so scroll events during the load request nothing more.
				_isLoadingMore = true;
				_chatController.loadMore();
			}
		}

		public void OnScrollStateChanged(AbsListView view, ScrollState scrollState)
		{
		}

		#endregion AbsListView.IOnScrollListener

		#region Private methods

		private void OnEditMessage(int messageId, string text)
		{
			_chatController.EditMessage(messageId, text);
			_panelController.SetNormalMode();
		}

		private void TakePhoto()
		{
			// The URI is stored before the camera starts so OnActivityResult can send the file.
			_photoUri = FileUtils.CreatePictureUri();
			_pictureController.HandleTakePhoto(_photoUri);
		}

		private void AddToChat()
		{
			// Does nothing until OnChatLoaded has set the chat.
			if (_chat == null)
			{
				return;
			}
			if (_chat.IsGroup)
			{
				ComposeActivity.EditGroup(Activity, _chat.ID);
			}
			else
			{
				ComposeActivity.SelectParticipants(Activity, _chat.ID);
			}
		}

		private void OnKeyboardStateChanged(bool visible)
		{
			if (visible)
			{
				// Jumps to the last row when the keyboard opens, so the newest messages are not
				// hidden behind it.
				_messagesList.SetSelection(_adapter.Count - 1);
			}
			if (_chatCallbacks != null)
			{
				_chatCallbacks.OnPanelStateChanged(visible);
			}
		}

		/// <summary>
		/// Received messages are marked read only while the chat is on screen.
		/// </summary>
		private void MarkMessagesAsRead()
		{
			if (!_isResumed)
			{
				return;
			}
			// Scans every loaded message on each call, including after every page load and resume.
			for (int i = 0; i < _adapter.MessagesCount; i++)
			{
				var message = _adapter.GetMessage(i);
				// Add runs last, so only unread, undeleted received messages are recorded, and an
				// id already reported makes Add return false.
				if (message.From != SpecialIds.OwnerId && !message.IsRead && !message.IsDeleted && _markedReadIds.Add(message.ID))
				{
					_chatController.SetReadMessageStatus(message);
				}
			}
		}

		#endregion Private methods
	}
}
