using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Com.Evmetia.Ims.Actions;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Screens.Chats;
using Com.Evmetia.Ims.Screens.Contacts;
using Com.Evmetia.Ims.Screens.Controllers;
using Com.Evmetia.Ims.Screens.Profile;
using Com.Evmetia.Ims.Screens.Settings;
using Com.Evmetia.Ims.Screens.SlideMenu;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Models;

namespace Com.Evmetia.Ims.Screen.BaseComponents
{
	/// <summary>
	/// The app's shell: an action bar activity whose screen layout sits in a drawer with the
	/// sliding menu (own profile, status, contacts, messages, settings, exit, contact requests).
	/// It closes when the app sends the FINISH broadcast.
	/// </summary>
	public class SlidingFragmentActivity : ActionBarActivity, ISlidingActivityCallbacks, ISlidingMenuCallback
	{
		private DrawerLayout _drawer;
		private RecyclerView _menuList;
		private View _connectionSpinner;
		private SlidingMenuAdapter _menuAdapter;
		private Func<bool> _onHomeSelected;

		private ExitReceiver _exitReceiver;
		private MenuReceiver _menuReceiver;
		private ContactSubscriptionController _subscriptionController;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			RegisterExitReceiver();
		}

		/// <summary>
		/// Sets the screen layout inside the menu drawer. onHomeSelected may take the home button;
		/// when it is null or returns false the button toggles the menu.
		/// </summary>
		protected void OnCreate(Bundle savedInstanceState, int layoutResId, Func<bool> onHomeSelected)
		{
			// Not the virtual OnCreate(Bundle): subclasses call this method from their own override.
			base.OnCreate(savedInstanceState);
			RegisterExitReceiver();

			_onHomeSelected = onHomeSelected;
			SetContentView(Resource.Layout.sliding_menu_container);
			LayoutInflater.Inflate(layoutResId, FindViewById<ViewGroup>(Resource.Id.sliding_content), true);

			_drawer = FindViewById<DrawerLayout>(Resource.Id.sliding_drawer);
			_connectionSpinner = FindViewById(Resource.Id.sliding_connection_spinner);
			_menuList = FindViewById<RecyclerView>(Resource.Id.sliding_menu_list);
			_menuList.SetLayoutManager(new LinearLayoutManager(this));
			_menuAdapter = new SlidingMenuAdapter(this, this);
			_menuList.SetAdapter(_menuAdapter);

			_subscriptionController = new ContactSubscriptionController(this);
			_menuReceiver = new MenuReceiver(this);
			var filter = new IntentFilter(EvmeTiaActions.ActionMenuContentChanged);
			filter.AddAction(EvmeTiaActions.ActionShowMenuNotifications);
			RegisterReceiver(_menuReceiver, filter);
			EventBusSubscriber.Subscribe<ContactChangeEvent, ContactChangeEventArgs>(OnContactChange);
			EventBusSubscriber.Subscribe<UserStatusEvent, UserStatusEventArgs>(OnUserStatusChange);

			if (!EvmeTiaApplication.App.IsServiceConnected)
			{
				ShowSpinner();
			}
			UpdateMenu();
		}

		protected override void OnDestroy()
		{
			if (_menuReceiver != null)
			{
				UnregisterReceiver(_menuReceiver);
				EventBusSubscriber.UnSubscribe<ContactChangeEvent, ContactChangeEventArgs>(OnContactChange);
				EventBusSubscriber.UnSubscribe<UserStatusEvent, UserStatusEventArgs>(OnUserStatusChange);
				_subscriptionController.DismissProgressDialog();
			}
			UnregisterReceiver(_exitReceiver);
			base.OnDestroy();
		}

		private void RegisterExitReceiver()
		{
			_exitReceiver = new ExitReceiver(this);
			RegisterReceiver(_exitReceiver, new IntentFilter(EvmeTiaActions.ActionFinish));
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home)
			{
				if (_onHomeSelected == null || !_onHomeSelected())
				{
					ToggleMenu();
				}
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		public override void OnBackPressed()
		{
			// An open menu is closed first.
			if (_drawer != null && _drawer.IsDrawerOpen(_menuList))
			{
				_drawer.CloseDrawer((int)GravityFlags.Start);
				return;
			}
			base.OnBackPressed();
		}

		#region Connection spinner

		public void ShowSpinner()
		{
			if (_connectionSpinner != null)
			{
				_connectionSpinner.Visibility = ViewStates.Visible;
			}
		}

		public void HideSpinner()
		{
			if (_connectionSpinner != null)
			{
				_connectionSpinner.Visibility = ViewStates.Gone;
			}
		}

		#endregion

		#region ISlidingActivityCallbacks

		/// <summary>
		/// Screens started without a layout of their own (OnCreate(Bundle)) have no menu.
		/// </summary>
		public void ToggleMenu(bool withAnimation = true)
		{
			if (_drawer == null)
			{
				return;
			}

			if (_drawer.IsDrawerOpen(_menuList))
			{
				_drawer.CloseDrawer((int)GravityFlags.Start);
			}
			else
			{
				UpdateMenu();
				_drawer.OpenDrawer((int)GravityFlags.Start);
			}
		}

		#endregion

		#region ISlidingMenuCallback

		public void NavigateToScreen(int screenId)
		{
			CloseMenu();
			switch (screenId)
			{
				case SlidingMenuAdapter.ScreenProfile:
					ProfileActivity.OpenMyProfile(this);
					break;
				case SlidingMenuAdapter.ScreenStatus:
					SlidingStatusesActivity.Open(this);
					break;
				case SlidingMenuAdapter.ScreenContacts:
					if (!(this is ContactsActivity))
					{
						ContactsActivity.Open(this);
					}
					break;
				case SlidingMenuAdapter.ScreenMessages:
					if (!(this is ChatsActivity))
					{
						ChatsActivity.Open(this);
					}
					break;
				case SlidingMenuAdapter.ScreenSettings:
					if (!(this is SettingsActivity))
					{
						SettingsActivity.Open(this);
					}
					break;
				case SlidingMenuAdapter.ScreenExit:
					EvmeTiaApplication.App.Exit(this);
					break;
			}
		}

		public void OpenProfile(Contact contact)
		{
			CloseMenu();
			ProfileActivity.OpenProfile(this, contact.ID);
		}

		public void ConfirmContact(Contact contact)
		{
			_subscriptionController.ConfirmContact(contact);
		}

		public void DeclineContact(Contact contact)
		{
			_subscriptionController.DeclineContact(contact);
		}

		#endregion

		/// <summary>
		/// Opens the menu on its contact requests.
		/// </summary>
		protected void OpenMenu()
		{
			if (_drawer != null && !_drawer.IsDrawerOpen(_menuList))
			{
				ToggleMenu();
			}
		}

		private void CloseMenu()
		{
			if (_drawer != null)
			{
				_drawer.CloseDrawer((int)GravityFlags.Start);
			}
		}

		/// <summary>
		/// Requests and the unread count are read on the DB handler; the rows are set on the UI
		/// thread unless the activity is closing by then.
		/// </summary>
		private void UpdateMenu()
		{
			if (_menuAdapter == null || !EvmeTiaApplication.App.Core.IsDatabaseCreated)
			{
				return;
			}

			HandlerPool.Instance.GetHandler(HandlerPool.Type.Db).Post(() =>
			{
				var requests = EvmeTiaApplication.App.Core.Contact.GetContactsRequiredSubscribtion().ToList();
				var unreadChats = EvmeTiaApplication.App.Core.Chat.GetUnreadChatsCount();
				RunOnUiThread(() =>
				{
					if (!IsFinishing)
					{
						_menuAdapter.SetData(requests, unreadChats);
					}
				});
			});
		}

		private void OnContactChange(ContactChangeEventArgs args)
		{
			RunOnUiThread(() =>
			{
				_subscriptionController.DismissProgressDialog();
				UpdateMenu();
			});
		}

		private void OnUserStatusChange(UserStatusEventArgs args)
		{
			RunOnUiThread(UpdateMenu);
		}

		/// <summary>
		/// Reloads the menu when its content changed (e.g. the own photo) and opens it on the
		/// contact requests when asked to.
		/// </summary>
		private class MenuReceiver : BroadcastReceiver
		{
			private readonly SlidingFragmentActivity _activity;

			public MenuReceiver(SlidingFragmentActivity activity)
			{
				_activity = activity;
			}

			public override void OnReceive(Context context, Intent intent)
			{
				if (EvmeTiaActions.ActionShowMenuNotifications.Equals(intent.Action))
				{
					_activity.OpenMenu();
				}
				else
				{
					_activity.UpdateMenu();
				}
			}
		}
	}
}
