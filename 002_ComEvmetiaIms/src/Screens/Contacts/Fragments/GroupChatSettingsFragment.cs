/*
 * Shows a group chat's settings screen: an editable name and the list of active participants. A
 * loader fetches the chat by the "ChatIdExtra" argument. The first result decides whether the
 * participant list allows removal (admins) or is view-only. Later results only refresh the list
 * data. Contact, status and chat-update events from the event bus trigger a reload, debounced
 * through the UI handler. Renames and participant removals go to the core chat service; removals
 * run on the database handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.Screens.Compose;
using Com.Evmetia.Ims.Screens.Util;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Models;

namespace Com.Evmetia.Ims.Screens.Contacts.Fragments
{
	using Chat = Mono.EvmeTia.Core.BL.Models.Chat;

	public class GroupChatSettingsFragment : BaseFragment, View.IOnClickListener, LoaderManager.ILoaderCallbacks
	{
		/// <summary>
		/// Bundle key for the chat name being edited, kept across recreation.
		/// </summary>
		private const string NewChatNameExtra = "NewChatNameExtra";

		public static GroupChatSettingsFragment Create()
		{
			// Arguments starts empty. Wherever "ChatIdExtra" is missing, GetInt returns -1.
			return new GroupChatSettingsFragment {Arguments = new Bundle()};
		}

		private ImageButton _editNameBtn;
		private EditText _groupNameField;
		private RecyclerView _recyclerView;

		private View _groupNameContainer;
		private Button _addParticipantsButton;

		//Tablet items
		private TextView _tabletHeader;
		private View _tabletListContentSeparator;
		/// <summary>
		/// The three tablet views are looked up only on tablets and stay null on phones.
		/// </summary>
		private View _participantsContainerForTabler;

		private ParticipantsAdapter _adapter;

		private Handler _dbHandler;
		private Action _restartLoaderAction;

		/// <summary>
		/// The adapter and the initial name text are set up only on the first load result. Later
		/// loads reuse the same adapter.
		/// </summary>
		private bool _isFirstLoaded = true;

		private ChatLoader _chatLoader;

		public override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			_dbHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.Db);
			// The IsAdded check keeps a delayed restart from touching the LoaderManager after the
			// fragment has been detached. OnCreateLoader ignores the id, so this id also yields a
			// ChatLoader for the same chat.
			_restartLoaderAction = () =>
			{
				if(IsAdded)
					LoaderManager.RestartLoader(ChatLoader.ID, null, this);
			};
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			// The adapter exists only after the first load, so there may be no selection to save
			// yet.
			if (_adapter != null)
			{
				_adapter.OnSaveInstanceState(outState);
			}

			if (_groupNameField != null)
			{
				outState.PutString(NewChatNameExtra, _groupNameField.Text);
			}

			base.OnSaveInstanceState(outState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.layout_group_chat_settings, container, false);

			_editNameBtn = (ImageButton)view.FindViewById(Resource.Id.group_settings_edit_field_button);
			_groupNameField = (EditText)view.FindViewById(Resource.Id.group_settings_name_field);
			_recyclerView = view.FindViewById<RecyclerView>(Resource.Id.group_settings_participants_list);
			_recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));

			_editNameBtn.SetOnClickListener(this);

			_groupNameContainer = view.FindViewById(Resource.Id.group_settings_name_field_container);

			if (EvmeTiaApplication.App.IsTablet)
			{
				_tabletHeader = (TextView)view.FindViewById(Resource.Id.generic_tablet_header);
				_tabletListContentSeparator = view.FindViewById(Resource.Id.tablet_horiz_separator);
				_participantsContainerForTabler = view.FindViewById(Resource.Id.tablet_settings_participant_list_container);
			}

			// This button and the done menu item both lead to AddParticipants.
			view.FindViewById(Resource.Id.add_participant).Click += (s, o) => { AddParticipants(); };

			// Restores text the user had typed. OnLoadFinished fills the name from the chat only
			// while the field is empty, so the restored text is kept.
			if (savedInstanceState != null)
			{
				_groupNameField.Text = savedInstanceState.GetString(NewChatNameExtra);
			}

			return view;
		}

		public override void OnActivityCreated(Bundle bundle)
		{
			base.OnActivityCreated(bundle);

			// On phones the title goes into the action bar. On tablets it goes into the in-layout
			// header, which exists only there.
			if (!EvmeTiaApplication.App.IsTablet)
			{
				((ActionBarActivity)Activity).Title = Resources.GetString(Resource.String.group_settings_screen_title);
				((AppCompatActivity)((ActionBarActivity)Activity)).SupportActionBar.SetDisplayShowTitleEnabled(true);
				((AppCompatActivity)((ActionBarActivity)Activity)).SupportActionBar.SetHomeButtonEnabled(true);
			}
			else
			{
				_tabletHeader.Text = Resources.GetString(Resource.String.group_settings_screen_title);
			}
			// These subscriptions are removed in OnDestroyView, so events reach the handlers only
			// while the view exists.
			EventBusSubscriber.Subscribe<ContactChangeEvent, ContactChangeEventArgs>(OnContactChange);
			EventBusSubscriber.Subscribe<ContactStatusEvent, ContactStatusEventArgs>(OnContactStatusChange);
			EventBusSubscriber.Subscribe<ChatUpdateEvent, ChatUpdateEventArgs>(OnChatUpdated);

			LoaderManager.InitLoader(7822, null, this);
		}

		public override void OnDestroyView()
		{
			EventBusSubscriber.UnSubscribe<ContactChangeEvent, ContactChangeEventArgs>(OnContactChange);
			EventBusSubscriber.UnSubscribe<ContactStatusEvent, ContactStatusEventArgs>(OnContactStatusChange);
			EventBusSubscriber.UnSubscribe<ChatUpdateEvent, ChatUpdateEventArgs>(OnChatUpdated);
			base.OnDestroyView();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
		}

		#region actions

		/**
		 * Here you do the action bar actions respectively
		 */

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.done_menu, menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.act_done_item:
					AddParticipants();
					return true;
			}
			
			// Returning false lets other handlers process items this fragment does not recognise.
			return false;
		}

		#endregion

		#region logic

		private void AddParticipants()
		{
			// Hides the keyboard before leaving the screen to pick participants for the same chat
			// id.
			EvmeTiaApplication.App.HideKeyboard(Activity.Window.CurrentFocus);
			ComposeActivity.SelectParticipants(Activity,
					Arguments.GetInt("ChatIdExtra", -1));
		}

		private void EditGroupName()
		{
			// The loader always holds exactly one chat, at index 0. A load must have finished
			// before this runs. The rename is sent only if the chat has no name or the typed name
			// differs.
			var chat = _chatLoader.GetEntity(0);
			if (chat.Name == null || !chat.Name.Equals(_groupNameField.Text))
			{
				EvmeTiaApplication.App.Core.Chat.RenameGroupChat(chat.ID, _groupNameField.Text);
		}
		}

		private void DeleteContact(Contact contact)
		{
			var chat = _chatLoader.GetEntity(0);
			// Removal happens only while more than one active participant remains, so the last one
			// cannot be removed. The call is posted to the database handler, off the UI thread.
			if (chat.GetActiveParticipants().Count() > 1)
			{
				_dbHandler.Post(() => EvmeTiaApplication.App.Core.Chat.RemoveParticipantsFromChat(chat.ID, new List<int> {contact.ID}));
			}
		}

		#endregion

		#region listeners

		void View.IOnClickListener.OnClick(View v)
		{
			// Only the name edit button is registered with this listener.
			switch (v.Id)
			{
				case Resource.Id.group_settings_edit_field_button:
					EditGroupName();
					break;
			}
		}

		#endregion

		public Android.Support.V4.Content.Loader OnCreateLoader(int id, Bundle args)
		{
			return new ChatLoader(Activity, Arguments.GetInt("ChatIdExtra", -1));
		}

		public void OnLoadFinished(Android.Support.V4.Content.Loader loader, Java.Lang.Object data)
		{
			var chatLoader = loader as ChatLoader;
			if (chatLoader != null)
			{
				_chatLoader = (ChatLoader) loader;
				if (_isFirstLoaded)
				{
					_isFirstLoaded = false;
					// Admins get a list whose button removes participants through DeleteContact.
					// Everyone else gets a view-only list. Passing a null bundle means no
					// selection is restored.
					if (_chatLoader.GetEntity(0).IsAdmin)
					{
						_adapter = ParticipantsAdapter.CreateForDeleting(Activity, DeleteContact, null);
					}
					else
					{
						_adapter = ParticipantsAdapter.CreateForViewing(Activity, null);
					}
					_recyclerView.SetAdapter(_adapter);

					if (_groupNameField.Text.Length == 0)
					{
						_groupNameField.Text = _chatLoader.GetEntity(0).Name;
					}
					// Puts the cursor at the end of the name.
					_groupNameField.SetSelection(_groupNameField.Length());
				}
				// Each load wraps the chat's current active participants in a new loader and
				// rebinds the whole list.
				_adapter.SetListData(
					new ParticipantsFakeLoader(Activity, _chatLoader.GetEntity(0).GetActiveParticipants()));

				if (EvmeTiaApplication.App.IsTablet)
				{
					// ItemCount includes the footer row, so even an empty participant list gives 1
					// here and the separator shows.
					_tabletListContentSeparator.Visibility = _adapter.ItemCount > 0 ? ViewStates.Visible : ViewStates.Gone;
				}
			}
		}

		public void OnLoaderReset(Android.Support.V4.Content.Loader loader)
		{
		}

		private void OnChatUpdated(ChatUpdateEventArgs args)
		{
			// Only updates for the chat shown here cause a reload.
			if (_chatLoader != null && args.Chat.ID == _chatLoader.GetEntity(0).ID)
				RestartLoader();
		}

		private void OnContactChange(ContactChangeEventArgs args)
		{
			// Reloads only if the changed contact is a participant of this chat.
			if (_chatLoader != null && _chatLoader.GetEntity(0).GetParticipantsId().Contains(args.Obj.ID))
				RestartLoader(args.Obj);
		}

		private void OnContactStatusChange(ContactStatusEventArgs args)
		{
			if (_chatLoader != null && _chatLoader.GetEntity(0).GetParticipantsId().Contains(args.Contact.ID))
				RestartLoader(args.Contact);
		}

		private void RestartLoader(Contact contact = null)
		{
			//to prevent somehow too often calls
			_uiHandler.RemoveCallbacks(_restartLoaderAction);
			// Removing the pending action before posting collapses a burst of events into one
			// restart. For example, three events arriving within 100 ms cause a single restart 100
			// ms after the last one.
			_uiHandler.PostDelayed(_restartLoaderAction, 100L);
		}
	}

	/// <summary>
	/// Loads one chat by id and returns it as a one-element list, so GetEntity(0) is that chat.
	/// </summary>
	public class ChatLoader : DataLoader<Chat>
	{
		public const int ID = 1352;
		public const string Tag = "ChatLoader";

		private int _chatId = -1;

		public ChatLoader(Context context, int chatId) : base(context)
		{
			_chatId = chatId;
		}

		protected override System.Collections.Generic.IEnumerable<Chat> LoadQueryableInBackground()
		{
			var result = EvmeTiaApplication.App.Core.Chat.FindChatById(_chatId);
			return new System.Collections.Generic.List<Chat> {result};
		}
	}

	/// <summary>
	/// Exposes a participant list that is already known, through the DataLoader type the adapter
	/// reads. It sets _data directly instead of querying in the background.
	/// </summary>
	public class ParticipantsFakeLoader : DataLoader<Contact>
	{
		public ParticipantsFakeLoader(Context context, System.Collections.Generic.IEnumerable<Contact> participants)
			: base(context)
		{
			_data = participants;
		}

		protected override System.Collections.Generic.IEnumerable<Contact> LoadQueryableInBackground()
		{
			return null;
		}
	}
}
