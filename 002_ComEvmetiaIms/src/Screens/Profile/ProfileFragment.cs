/*
 * Shows one profile screen, either for a contact or, when the contact ID is 0, for the user's own
 * profile. A contact ID arrives in a bundle through Init or OnCreate and (re)starts a
 * ProfileLoader. OnLoadFinished then builds the settings pane and action buttons on the first
 * load, and BindContent fills the header on every load. Event-bus subscriptions, opened in
 * OnActivityCreated and closed in OnDestroyView, restart the loader when the shown contact or the
 * user's status changes. Photo and file actions launch other activities whose results come back
 * through OnActivityResult. A locked drawer holds the settings pane, and whether it is open
 * decides which options menu is inflated.
 */
using System;
using System.Collections.Generic;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Actions.Navigation;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.Screens.Authorization;
using Com.Evmetia.Ims.Screens.Controllers;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Screens.Widget;
using Com.Evmetia.Ims.Screens.Widget.MaterialDialog;
using Com.Evmetia.Ims.Utilities;
using Com.Evmetia.Ims.Utilities.FileUtilities;
using Com.Evmetia.Ims.Utilities.LoggerUtils;
using Com.Evmetia.Ims.Utilities.PhotoUtils;
using LordaNix;
using LordaNix.Communication;
using Java.Lang;
using Microsoft.CSharp;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Models;

namespace Com.Evmetia.Ims.Screens.Profile
{
    /// <summary>
    /// Acts as loader callbacks for ProfileLoader, as the click listener for the avatar and every
    /// action view, as the image listener for the full-size photo request, and as the listener for
    /// the settings drawer.
    /// </summary>
    public class ProfileFragment : BaseFragment, Android.Support.V4.App.LoaderManager.ILoaderCallbacks, View.IOnClickListener, IImageLoaderListener, DrawerLayout.IDrawerListener
    {
        /// <summary>
        /// Passed to the picture controller by TakePhoto. Its result scales the captured file in
        /// place, then sends it to the contact and opens the chat.
        /// </summary>
        public const int SendPhotoRequestCode = 1528;
        /// <summary>
        /// Used when opening phone verification. Its result reloads the profile whatever the result
        /// code is.
        /// </summary>
        private const int PhoneVerificationRequestCode = 1228;
        /// <summary>
        /// Bundle key for the contact ID, read both from arguments and from saved instance state.
        /// </summary>
        public const string ContactIdExtra = "ContactIdExtra";
        /// <summary>
        /// Bundle key under which _pictureUri survives recreation, so the camera result can still
        /// find the file it wrote.
        /// </summary>
        public const string PictureExtra = "PictureExtra";
        private EvmeTiaLogger _logger;
        private ImageView _backgroundImageView;
        private AvatarView _contactPhotoImageView;
        private TextView _contactNameTextView;
        private TextView _contactIdTextView;
        private TextView _contactStatusTextView;
        private View _contactMenu;
        private View _callView;
        private View _messageView;
        private View _fileView;
        private View _voiceView;
        private View _photoView;
        private View _acceptView;
        private View _declineView;
        private ContactSubscriptionController _contactSubscriptionController;
        private PictureController _pictureController;
        private FileController _fileController;
        private Handler _dbHandler;
        /// <summary>
        /// Transport handler. File sends and cropped-photo processing are posted to it so they run
        /// off the UI thread.
        /// </summary>
        private Handler _messagesHandler;
        private IProfileCallbacks _callbacks;
        /// <summary>
        /// -1 means no contact is shown, 0 is the user's own profile, and any other value is a
        /// contact ID.
        /// </summary>
        private int _contactId = -1;
        /// <summary>
        /// Stays null until the first OnLoadFinished. OnCreateOptionsMenu relies on that null to
        /// inflate no menu before data exists. Entity 0 of this loader is the shown profile.
        /// </summary>
        private ProfileLoader _profileLoader;
        /// <summary>
        /// While true, the next OnLoadFinished rebuilds the settings pane and wires the action
        /// views. Init sets it again whenever the contact changes.
        /// </summary>
        private bool _firstLoad = true;
        private bool _activityCreatedCalled;
        private DrawerLayout _slidingPane;
        private ViewGroup _slidingPaneContent;
        /// <summary>
        /// Either MyProfileSettings or ContactProfileSettings, created in OnLoadFinished. Drawer
        /// callbacks, menu handling and BindContent assume a load has already set it.
        /// </summary>
        private IProfileSettings _profileSettings;
        /// <summary>
        /// Holds the activity title while the drawer shows the settings title, and is restored in
        /// OnDrawerClosed.
        /// </summary>
        private string _initialTitle;
        /// <summary>
        /// Kept so every settings Init, both on load and on opening the drawer, can restore the
        /// pane's saved state.
        /// </summary>
        private Bundle _savedInstanceState;
        private string _takePhoto;
        private string _choosePhoto;
        private string _deletePhoto;
        /// <summary>
        /// True when either a rear or a front camera is reported. It controls the take-photo dialog
        /// entry and the photo action button.
        /// </summary>
        private bool _hasCamera;
        /// <summary>
        /// Target file of the camera for a photo to be sent to the contact. TakePhoto sets it
        /// before launching the camera.
        /// </summary>
        private Android.Net.Uri _pictureUri;

        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
            // The as-cast leaves null for hosts that do not implement IProfileCallbacks. The
            // tablet-only padding and load notifications check for that null and are skipped.
            _callbacks = activity as IProfileCallbacks;
        }

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            _savedInstanceState = bundle;
            HasOptionsMenu = true;
            _dbHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.Db);
            _messagesHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.Transport);
            _pictureController = new PictureController(this);
            _fileController = new FileController(this);
            _logger = EvmetiaLoggerFactory.CreateLogger(nameof(ProfileFragment));
            _takePhoto = this.Resources.GetString(Resource.String.string_fragment_profile_photo_options_take);
            _choosePhoto = this.Resources.GetString(Resource.String.string_fragment_profile_photo_options_choose);
            _deletePhoto = this.Resources.GetString(Resource.String.string_fragment_profile_photo_options_delete);
            // Either camera is enough to offer taking a photo.
            _hasCamera = Activity.PackageManager.HasSystemFeature(Android.Content.PM.PackageManager.FeatureCamera)
                         || Activity.PackageManager.HasSystemFeature(Android.Content.PM.PackageManager.FeatureCameraFront);
            // Only set on recreation. The picture URI is restored, then Init reads the saved
            // contact ID; because _contactId is still -1 here, any valid saved ID restarts the
            // loader.
            if (bundle != null)
            {
                if (bundle.ContainsKey(PictureExtra))
                {
                    _pictureUri = Android.Net.Uri.Parse(bundle.GetString(PictureExtra));
                }
                // Runs before OnCreateView, so the null check in ClearScreen matters when the
                // saved ID is -1.
                Init(bundle);
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Saved even when -1, so a recreated fragment with no contact clears its screen again.
            outState.PutInt(ContactIdExtra, _contactId);
            if (_profileSettings != null)
            {
                // The settings pane writes its own state into the same bundle, which comes back
                // later as _savedInstanceState.
                _profileSettings.OnSaveInstanceState(outState);
            }
            if (_pictureUri != null)
            {
                outState.PutString(PictureExtra, _pictureUri.ToString());
            }
            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// Switches the shown profile. For example, with 5 shown, arguments holding 5 return
        /// without reloading; arguments holding 7 set _firstLoad and restart the loader so the pane
        /// is rebuilt; missing the key gives -1, which clears the screen and skips loading.
        /// </summary>
        public void Init(Bundle arguments)
        {
            int oldContactId = _contactId;
            _contactId = arguments.GetInt(ContactIdExtra, -1);
            if (_contactId == -1)
            {
                ClearScreen();
                return;
            }
            if (oldContactId == _contactId)
            {
                return;
            }
            // The new ID may switch between own profile and contact, so the pane and action views
            // must be rebuilt on the next load.
            _firstLoad = true;
            // RestartLoader drops the previous loader and calls OnCreateLoader, which reads
            // _contactId, so the ID has to be assigned first.
            LoaderManager.RestartLoader(ProfileLoader.ID, null, this);
        }

        public int ProfileId => _contactId;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager attaches the returned view
            // itself.
            var view = inflater.Inflate(Resource.Layout.fragment_profile_view, container, false);
            _backgroundImageView = view.FindViewById<ImageView>(Resource.Id.profile_view_background_imageview);
            _contactPhotoImageView = view.FindViewById<AvatarView>(Resource.Id.profile_view_contact_photo);
            _contactNameTextView = view.FindViewById<TextView>(Resource.Id.profile_view_contact_name);
            _contactIdTextView = view.FindViewById<TextView>(Resource.Id.profile_view_contact_id);
            _contactStatusTextView = view.FindViewById<TextView>(Resource.Id.profile_view_contact_status);
            _contactMenu = view.FindViewById(Resource.Id.profile_view_contact_menu);
            _slidingPane = view.FindViewById<DrawerLayout>(Resource.Id.profile_view_sliding_pane);
            // Drawer events drive the title and menu swaps in OnDrawerOpened and OnDrawerClosed.
            _slidingPane.SetDrawerListener(this);
            // Locked closed so a swipe cannot open the pane. Only the settings menu item opens it,
            // and OnDrawerOpened then unlocks it.
            _slidingPane.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
            _slidingPaneContent = view.FindViewById<ViewGroup>(Resource.Id.profile_sliding_pane_content);
            // On tablets with a callback-implementing host, the padding of the root and of the
            // sliding pane is removed.
            if (_callbacks != null && EvmeTiaApplication.App.IsTablet)
            {
                view.FindViewById(Resource.Id.profile_view_root).SetPadding(0, 0, 0, 0);
                _slidingPaneContent.SetPadding(0, 0, 0, 0);
            }
            return view;
        }

        /// <summary>
        /// Resets the header to empty. Checking only the avatar view is enough because every header
        /// view is assigned together in OnCreateView; before that, nothing is touched.
        /// </summary>
        void ClearScreen()
        {
            if (_contactPhotoImageView != null)
            {
                _backgroundImageView.SetImageDrawable(null);
                _contactPhotoImageView.SetImageBitmap(null);
                _contactPhotoImageView.ShowStatus(false);
                _contactNameTextView.Text = "";
                // Invisible keeps the ID row's space in the layout, while the menu uses Gone and
                // collapses.
                _contactIdTextView.Visibility = ViewStates.Invisible;
                _contactStatusTextView.Text = "";
                _contactMenu.Visibility = ViewStates.Gone;
            }
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            _activityCreatedCalled = true;
            if (!EvmeTiaApplication.App.IsTablet)
            {
                ((Android.Support.V7.App.ActionBarActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                ((Android.Support.V7.App.ActionBarActivity)Activity).SupportActionBar.SetHomeButtonEnabled(true);
            }
            // InitLoader reuses a loader already created under the same ID, for example by Init
            // during OnCreate or before a configuration change, instead of starting a new one.
            if (_contactId != -1)
            {
                LoaderManager.InitLoader(ProfileLoader.ID, null, this);
            }
            // Each subscription here is paired with an unsubscription in OnDestroyView, so
            // handlers only run while the view exists.
            EventBusSubscriber.Subscribe<ContactStatusEvent, ContactStatusEventArgs>(OnContactStatusChange);
            EventBusSubscriber.Subscribe<ContactChangeEvent, ContactChangeEventArgs>(OnContactChange);
            EventBusSubscriber.Subscribe<UserStatusEvent, UserStatusEventArgs>(OnUserStatusChange);
        }

        /// <summary>
        /// Inflates no menu before the first load. When the drawer is open, the settings menu with
        /// its done item is inflated; otherwise the profile menu is inflated and trimmed. Drawer
        /// callbacks and OnLoadFinished invalidate the menu so this runs again.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            if (_profileLoader != null)
            {
                if (_slidingPane.IsDrawerOpen(_slidingPaneContent))
                {
                    inflater.Inflate(Resource.Menu.profile_settings_menu, menu);
                }
                else
                {
                    inflater.Inflate(Resource.Menu.profile_view_menu, menu);
                    // Contact ID 0 is the user's own profile: it keeps the general settings item.
                    // Other contacts keep the contact settings item.
                    if (_contactId == 0)
                    {
                        menu.RemoveItem(Resource.Id.profile_view_menu_contact_settings);
                    }
                    else
                    {
                        menu.RemoveItem(Resource.Id.profile_view_menu_setting);
                    }
                }
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem menuItem)
        {
            // Both settings items open the same drawer. The pane is re-initialised with the
            // current entity each time, so it shows freshly loaded values.
            if (menuItem.ItemId == Resource.Id.profile_view_menu_setting
                || menuItem.ItemId == Resource.Id.profile_view_menu_contact_settings)
            {
                _profileSettings.Init(_profileLoader.GetEntity(0), _savedInstanceState);
                _slidingPane.OpenDrawer(Android.Support.V4.View.GravityCompat.End);
                return true;
            }
            if (menuItem.ItemId == Resource.Id.profile_settings_menu_done)
            {
                // Apply receives a callback that closes the drawer and reloads, so the header
                // reflects the applied settings.
                _profileSettings.Apply(() =>
                    {
                        _slidingPane.CloseDrawer(Android.Support.V4.View.GravityCompat.End);
                        LoaderManager.RestartLoader(ProfileLoader.ID, null, this);
                    }
                );
            }
            return false;
        }

        /// <summary>
        /// The Up action first closes an open settings drawer. Only when the drawer is already
        /// closed does it finish the activity.
        /// </summary>
        public void OnHomeItemSelected()
        {
            if (_slidingPane.IsDrawerOpen(_slidingPaneContent))
            {
                _slidingPane.CloseDrawer(Android.Support.V4.View.GravityCompat.End);
            }
            else
            {
                Activity.Finish();
            }
        }

        public override void OnDestroyView()
        {
            // For the own profile, name, email and phone from the account settings are sent as a
            // profile update when the view is destroyed. The update is posted to the transport
            // handler so the call stays off the UI thread.
            if (_contactId == 0)
            {
                HandlerPool.Instance.GetHandler(HandlerPool.Type.Transport).Post(() =>
                        EvmeTiaApplication.App.Core.Account.UpdateProfile(EvmeTiaApplication.App.AccountSettings.UserName,
                            EvmeTiaApplication.App.AccountSettings.Email, EvmeTiaApplication.App.AccountSettings.Phone, null)
                );
            }
            EventBusSubscriber.UnSubscribe<ContactStatusEvent, ContactStatusEventArgs>(OnContactStatusChange);
            EventBusSubscriber.UnSubscribe<ContactChangeEvent, ContactChangeEventArgs>(OnContactChange);
            EventBusSubscriber.UnSubscribe<UserStatusEvent, UserStatusEventArgs>(OnUserStatusChange);
            base.OnDestroyView();
        }

        /// <summary>
        /// Dispatches on the clicked view's ID. Every branch that reads entity 0 depends on a
        /// finished load, which is when these listeners are set.
        /// </summary>
        public void OnClick(View v)
        {
            if (Resource.Id.profile_action_call == v.Id)
            {
            }
            else if (Resource.Id.profile_action_message == v.Id)
            {
                OpenChat(_profileLoader.GetEntity(0).ID);
            }
            else if (Resource.Id.profile_action_file == v.Id)
            {
                SendFile();
            }
            else if (Resource.Id.profile_action_photo == v.Id)
            {
                TakePhoto();
            }
            else if (Resource.Id.profile_action_voice == v.Id)
            {
            }
            else if (Resource.Id.profile_view_contact_photo == v.Id)
            {
                // The photo counts as present when the icon name ID is neither null nor empty.
                var currentPhotoExists = !string.IsNullOrEmpty(_profileLoader.GetEntity(0).IconNameID);
                // The argument is only a capacity. The Adds below decide which entries appear, in
                // the order take, choose, delete.
                var items = new List<string>(_hasCamera && currentPhotoExists ? 3 : !_hasCamera || !currentPhotoExists ? 2: 1);
                if (_hasCamera)
                {
                    items.Add(_takePhoto);
                }
                items.Add(_choosePhoto);
                if (currentPhotoExists)
                {
                    items.Add(_deletePhoto);
                }
                new MaterialCompatBuilder(Activity)
                        .SetTitle(Resource.String.string_fragment_profile_photo_options_title)
                        .SetItems(items.ToArray(), (dialog, selectedItem) =>
                        {
                            dialog.Dismiss();
                            // Without a camera the take entry is missing, so indices shift down by
                            // one. For example, with no camera and a photo, the list is [choose,
                            // delete]; tapping delete gives 1, which becomes 2, the delete
                            // position of OnDialogItemClick.
                            if (!_hasCamera)
                            {
                                selectedItem++;
                            }
                            OnDialogItemClick(selectedItem);
                        })
                        .Create()
                        .Show();
            }
            else if (Resource.Id.profile_action_accept == v.Id)
            {
                // These buttons only get listeners in the OnLoadFinished branch that also creates
                // the subscription controller, so the controller exists when they are clicked.
                _contactSubscriptionController.ConfirmContact(_profileLoader.GetEntity(0));
            }
            else if (Resource.Id.profile_action_decline == v.Id)
            {
                _contactSubscriptionController.DeclineContact(_profileLoader.GetEntity(0));
            }
        }

        #region IDrawerListener

        /// <summary>
        /// Relocks the drawer, restores the title saved on opening, rebuilds the menu as the
        /// profile menu and tells the pane it closed.
        /// </summary>
        public void OnDrawerClosed(View drawerView)
        {
            _slidingPane.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
            Activity.Title = _initialTitle;
            Activity.SupportInvalidateOptionsMenu();
            _profileSettings.OnClosed();
        }

        public void OnDrawerOpened(View drawerView)
        {
            // Unlocked while open so the user can swipe the pane shut. The current title is saved
            // before the settings title replaces it.
            _slidingPane.SetDrawerLockMode(DrawerLayout.LockModeUnlocked);
            _initialTitle = Activity.Title;
            Activity.Title = _profileSettings.Title;
            Activity.SupportInvalidateOptionsMenu();
        }

        public void OnDrawerSlide(View drawerView, float slideOffset)
        {
        }

        public void OnDrawerStateChanged(int newState)
        {
        }
        #endregion

        #region EventBus handler

        /// <summary>
        /// Only changes to the shown contact reload. OnLoadFinished then rebinds the header.
        /// </summary>
        void OnContactChange(ContactChangeEventArgs args)
        {
            if (args.Obj.ID == _contactId)
            {
                LoaderManager.RestartLoader(ProfileLoader.ID, null, this);
            }
        }

        void OnContactStatusChange(ContactStatusEventArgs args)
        {
            if (args.Contact.ID == _contactId)
            {
                LoaderManager.RestartLoader(ProfileLoader.ID, null, this);
            }
        }

        /// <summary>
        /// User status events only affect the own profile, whose ID is 0.
        /// </summary>
        void OnUserStatusChange(UserStatusEventArgs args)
        {
            if (_contactId == 0)
            {
                LoaderManager.RestartLoader(ProfileLoader.ID, null, this);
            }
        }
        #endregion

        #region LoaderManager.ILoaderCallbacks

        public Android.Support.V4.Content.Loader OnCreateLoader(int id, Bundle args)
        {
            // The requested id and args are ignored. The loader is built for whatever _contactId
            // holds at that moment.
            return new ProfileLoader(this.Activity, _contactId);
        }

        public void OnLoaderReset(Android.Support.V4.Content.Loader loader)
        {
        }

        /// <summary>
        /// Runs after every load. Caches the loader, does one-time setup on the first load, sets
        /// the action buttons for contacts, then binds the header.
        /// </summary>
        public void OnLoadFinished(Android.Support.V4.Content.Loader loader, Java.Lang.Object data)
        {
            // Cached so menu, click and binding code can read entity 0.
            _profileLoader = loader as ProfileLoader;
            if (_firstLoad)
            {
                _firstLoad = false;
                // Removes the previous contact's pane view before adding the new one.
                _slidingPaneContent.RemoveAllViews();
                // Own profile: contact actions are hidden, the pane gets ConfirmPhone as its phone
                // callback, and tapping the avatar opens the photo dialog.
                if (_contactId == 0)
                {
                    if (_contactMenu.Visibility != ViewStates.Gone)
                    {
                        _contactMenu.Visibility = ViewStates.Gone;
                    }
                    _profileSettings = new MyProfileSettings(Activity, _slidingPaneContent, ConfirmPhone);
                    _contactPhotoImageView.SetOnClickListener(this);
                }
                else
                {
                    if (_contactMenu.Visibility != ViewStates.Visible)
                    {
                        _contactMenu.Visibility = ViewStates.Visible;
                    }
                    // The action views are looked up once through the fragment's root view and
                    // then reused for later contacts.
                    if (_photoView == null)
                    {
                        _photoView = View.FindViewById(Resource.Id.profile_action_photo);
                        _callView = View.FindViewById(Resource.Id.profile_action_call);
                        _messageView = View.FindViewById(Resource.Id.profile_action_message);
                        _fileView = View.FindViewById(Resource.Id.profile_action_file);
                        _voiceView = View.FindViewById(Resource.Id.profile_action_voice);
                        _acceptView = View.FindViewById(Resource.Id.profile_action_accept);
                        _declineView = View.FindViewById(Resource.Id.profile_action_decline);
                    }
                    _profileSettings = new ContactProfileSettings(Activity, _slidingPaneContent);
                    // Contacts show the status badge on the avatar.
                    _contactPhotoImageView.ShowStatus(true);
                }
                _slidingPaneContent.AddView(_profileSettings.Contet);
                // _profileLoader is now set, so the menu must be rebuilt to appear at all.
                Activity.SupportInvalidateOptionsMenu();
            }
            if (_contactId != 0)
            {
                //This case means that profile fragment was called with id of user that not into our contact list. Close profile fragment.
                if (_profileLoader.Count == 0)
                {
                    Activity.Finish();
                    return;
                }
                if (_contactSubscriptionController != null)
                {
                    // Dismisses any progress dialog left from an earlier accept or decline once
                    // fresh data arrives.
                    _contactSubscriptionController.DismissProgressDialog();
                }
                // A Subscription of 2 shows only accept and decline and hides the status text. Any
                // other value shows message, file and, with a camera, the photo action, while call
                // and voice stay hidden.
                if (_profileLoader.GetEntity(0).Subscription == 2)
                {
                    if (_contactSubscriptionController == null)
                    {
                        _contactSubscriptionController = new ContactSubscriptionController(Activity);
                    }
                    _contactStatusTextView.Visibility = ViewStates.Invisible;
                    _photoView.Visibility = ViewStates.Gone;
                    _callView.Visibility = ViewStates.Gone;
                    _messageView.Visibility = ViewStates.Gone;
                    _fileView.Visibility = ViewStates.Gone;
                    _voiceView.Visibility = ViewStates.Gone;
                    _acceptView.Visibility = ViewStates.Visible;
                    _declineView.Visibility = ViewStates.Visible;
                    _acceptView.SetOnClickListener(this);
                    _declineView.SetOnClickListener(this);
                }
                else
                {
                    _contactStatusTextView.Visibility = ViewStates.Visible;
                    _callView.Visibility = ViewStates.Gone;
                    _messageView.Visibility = ViewStates.Visible;
                    _fileView.Visibility = ViewStates.Visible;
                    _voiceView.Visibility = ViewStates.Gone;
                    _acceptView.Visibility = ViewStates.Gone;
                    _declineView.Visibility = ViewStates.Gone;
                    if (_hasCamera)
                    {
                        _photoView.Visibility = ViewStates.Visible;
                        _photoView.SetOnClickListener(this);
                    }
                    else
                    {
                        _photoView.Visibility = ViewStates.Gone;
                    }
                    _callView.SetOnClickListener(this);
                    _messageView.SetOnClickListener(this);
                    _fileView.SetOnClickListener(this);
                    _voiceView.SetOnClickListener(this);
                }
            }
            // Binding happens on every load, not only the first, so event-driven reloads refresh
            // the header.
            BindContent();
            // On tablets, the host is told which contact loaded, and the avatar fades in.
            if (EvmeTiaApplication.App.IsTablet && _contactId != 0 && _callbacks != null)
            {
                _callbacks.OpenProfileLoaded(_profileLoader.GetEntity(0).ID);
                AnimateHeader();
            }
        }

        void BindContent()
        {
            // Re-initialises the pane on every load with the saved bundle, so the pane matches the
            // reloaded entity.
            _profileSettings.Init(_profileLoader.GetEntity(0), _savedInstanceState);
            // Set icon
            if (_profileLoader.GetEntity(0).IconNameID == null)
            {
                // Set default avatar
                if (_backgroundImageView != null)
                {
                    _backgroundImageView.SetImageDrawable(null);
                }
                // Without an icon ID, the background is cleared and the avatar shows the default
                // big thumbnail.
                _contactPhotoImageView.SetImageBitmap(EvmeTiaApplication.App.ImageLoader.DefaultThumbBig);
            }
            else
            {
                // Get and set image
                EvmeTiaApplication.App.ImageLoader.LoadImage(ImageRequestBuilder.BigThumbnailRequest(_profileLoader.GetEntity(0).UserId, _profileLoader.GetEntity(0).IconNameID).Build(), _contactPhotoImageView, false);
                // The second request has no target view and registers this fragment as listener,
                // so the full photo arrives in OnImageLoaded for the background.
                EvmeTiaApplication.App.ImageLoader.LoadImage(ImageRequestBuilder.DefaultPhotoRequest(_profileLoader.GetEntity(0).UserId, _profileLoader.GetEntity(0).IconNameID).SetListener(this).Build(), null, false);
            }
            // Full name
            _contactNameTextView.Text = _profileLoader.GetEntity(0).Name;

            // ID
            _contactIdTextView.Visibility = ViewStates.Visible;
            // The raw user ID is shown through FormatUserId.
            _contactIdTextView.Text = UserDataUtils.FormatUserId(_profileLoader.GetEntity(0).UserId);

            SetContactStatus();
        }

        /// <summary>
        /// Maps the entity's status to a text colour and a label. Inactive and Busy share orange;
        /// Away and any unlisted value are gray, and unlisted values read as offline. For example,
        /// Dnd gives red with the dnd string.
        /// </summary>
        private void SetContactStatus()
        {
            var padColorId = 0;
            var statusId = 0;
            var contact = _profileLoader.GetEntity(0);
            var status = contact.Status;
            switch ((int) status)
            {
                case (int)ShowTypes.Online:
                    padColorId = Resource.Color.pad_light_green;
                    statusId = Resource.String.string_status_online;
                    break;
                case (int)ShowTypes.Inactive:
                    padColorId = Resource.Color.pad_light_orange;
                    statusId = Resource.String.string_status_inactive;
                    break;
                case (int)ShowTypes.Busy:
                    padColorId = Resource.Color.pad_light_orange;
                    statusId = Resource.String.string_status_busy;
                    break;
                case (int)ShowTypes.Away:
                    padColorId = Resource.Color.pad_light_gray;
                    statusId = Resource.String.string_status_away;
                    break;
                case (int)ShowTypes.Dnd:
                    padColorId = Resource.Color.pad_light_red;
                    statusId = Resource.String.string_status_dnd;
                    break;
                default:
                    padColorId = Resource.Color.pad_light_gray;
                    statusId = Resource.String.string_status_offline;
                    break;
            }
            // The avatar badge is set from the contact entity itself, not from the colour chosen
            // here.
            _contactPhotoImageView.SetStatus(contact);
            _contactStatusTextView.Text = GetString(statusId);
            _contactStatusTextView.SetTextColor(Resources.GetColor(padColorId));
        }

        /// <summary>
        /// Sets the blurred header background from the full photo. It returns early when
        /// EnsureNotNull is false.
        /// </summary>
        public void OnImageLoaded(ImageRequest imageRequest, Bitmap bitmap)
        {
            if (!EnsureNotNull)
            {
                return;
            }
            if (_backgroundImageView != null)
            {
                var bitmapToSet = bitmap;
                // For the user's own profile, the downloaded bitmap is replaced by the stored
                // userphotodefault.png file. This is the same file the crop result and the camera
                // branch write.
                if (EvmeTiaApplication.App.AccountSettings.UserId == _profileLoader.GetEntity(0).UserId)
                {
                    //Works for our profile. Blur stored default bitmap
                    var file = FileUtils.CreateFileUri("user", "userphotodefault.png");
                    bitmapToSet = ImageUtils.CreateBitmapFromUri(Activity, file );
                }
                if (bitmapToSet != null)
                {
                    // A zero Handle means the managed wrapper no longer has a Java view behind it,
                    // so nothing is set.
                    if (_backgroundImageView.Handle == IntPtr.Zero)
                    {
                        return;
                    }
                    // A null bitmap leaves the background unchanged.
                    _backgroundImageView.SetImageDrawable(new Android.Graphics.Drawables.BitmapDrawable(bitmapToSet));
                }
            }
        }

        public void OnImageLoadError(ImageRequest imageRequest)
        {
        }

        #endregion

        public void AnimateHeader()
        {
            // Starts fully transparent and animates alpha to 1 over 300 ms.
            _contactPhotoImageView.Alpha = 0.0f;
            ObjectAnimator.OfFloat(_contactPhotoImageView, "alpha", 1f).SetDuration(300).Start();
        }

        public void UpdateContact(int tag, string text)
        {
        }

        /// <summary>
        /// Given to MyProfileSettings as its phone callback. The verification screen reports back
        /// under PhoneVerificationRequestCode, which reloads the profile.
        /// </summary>
        public void ConfirmPhone(string phone)
        {
            FirstLaunchActivity.OpenForEdit(this, phone, PhoneVerificationRequestCode);
        }

        public void OpenChat(int contactId)
        {
            // The chat is opened by contact ID through the intent factory.
            StartActivity(IntentFactory.Instance.CreateChatIntentByContactId(Activity, contactId));
        }

        public void SendFile()
        {
            // The picked file returns under FileController.RequestCodeGetFile.
            _fileController.GetFileGallery();
        }

        public void TakePhoto()
        {
            // The URI is stored before launching so both OnActivityResult and OnSaveInstanceState
            // can find it.
            _pictureUri = FileUtils.CreatePictureUri();
            _pictureController.HandleTakePhoto(_pictureUri, SendPhotoRequestCode);
        }

        void SendFileToUser(string path)
        {
            // The path is captured in the posted action, and the send runs on the transport
            // handler against the current _contactId.
            _messagesHandler.Post(
                () =>
                {
                    _fileController.SendFileByContactId(path, _contactId);
                });
        }

        /// <summary>
        /// Resolves the URI to a path, queues the send, then opens the chat straight away without
        /// waiting for the send.
        /// </summary>
        void OpenChatWithFile(Android.Net.Uri uri)
        {
            var path = FileUtils.GetFilePath(Activity, uri);
            SendFileToUser(path);
            OpenChat(_contactId);
        }

        /// <summary>
        /// Positions are fixed: 0 takes a photo, 1 picks from the gallery, 2 asks to confirm
        /// deletion. The dialog shifts its index when there is no camera.
        /// </summary>
        void OnDialogItemClick(int pos)
        {
            if (pos == 0)
            {
                // The camera writes straight into userphotodefault.png, which the
                // RequestCodeTakePicture branch of OnActivityResult then reads.
                _pictureController.HandleTakePhoto(FileUtils.CreateFileUri("user", "userphotodefault.png"));
            }
            else if (pos == 1)
            {
                _pictureController.HadleChooseFromGallery();
            }
            else if (pos == 2)
            {
                new MaterialCompatBuilder(Activity)
                        .SetMessage(Resource.String.string_fragment_profile_photo_delete_message)
                        .SetPositiveButton(GetString(Resource.String.dialog_ok), (dialog, which) =>
                        {
                            dialog.Dismiss();
                            DeletePhoto();
                        })
                        .SetNegativeButton(GetString(Resource.String.dialog_cancel), (dialog, which) =>
                        {
                            dialog.Dismiss();
                        })
                        .Create()
                        .Show();
            }
        }

        /// <summary>
        /// Sends a null photo to the server and deletes both local photo files. It then clears the
        /// account's image ID and cached bitmap, reloads the header, and broadcasts a menu update.
        /// </summary>
        void DeletePhoto()
        {
            _pictureController.SendPhotoToServer(null);
            FileUtils.RemoveFile(FileUtils.CreateFileUri("user", "userphotobigthumb.jpg").Path);
            FileUtils.RemoveFile(FileUtils.CreateFileUri("user", "userphotodefault.png").Path);
            EvmeTiaApplication.App.AccountSettings.ImageId = null;
            EvmeTiaApplication.App.AccountSettings.UserPhotoCachedBitmap = null;
            LoaderManager.RestartLoader(ProfileLoader.ID, null, this);
            Activity.SendBroadcast(IntentFactory.Instance.CreateUpdateMenuIntent());
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent resultIntent)
        {
            // Every branch except phone verification returns early when the result is not OK.
            switch (requestCode)
            {
                case PictureController.RequestCodeTakePicture:
                    if (resultCode != (int)Android.App.Result.Ok)
                    {
                        return;
                    }
                    // The captured default photo is rotated and scaled into the temp file, then
                    // cropped with the same path as source and destination.
                    var tempUri = FileUtils.CreateFileUri("tmp", "file.jpg");
                    var defaultUri = FileUtils.CreateFileUri("user", "userphotodefault.png");
                    //Rotate and scale photo
                    ImageUtils.CreateBitmapFromUriAndStore(Activity, defaultUri, tempUri, ImageUtils.MaxPhotoWidth, ImageUtils.MaxPhotoHeight);
                    _pictureController.CreateCropBigThumbnailintent(tempUri.Path, tempUri.Path);
                    break;
                case SendPhotoRequestCode:
                    if (resultCode != (int)Result.Ok)
                    {
                        return;
                    }
                    // The captured file is scaled in place, then sent and the chat opened.
                    ImageUtils.CreateBitmapFromUriAndStore(Activity, _pictureUri, _pictureUri, ImageUtils.MaxPhotoWidth, ImageUtils.MaxPhotoHeight);
                    OpenChatWithFile(_pictureUri);
                    break;
                case PictureController.RequestCodeChooseFromGallery:
                    if (resultCode != (int)Android.App.Result.Ok)
                    {
                        return;
                    }
                    // The gallery URI is scaled into the temp file, then cropped in place like a
                    // taken photo.
                    var galleryUri = resultIntent.Data;
                    tempUri = FileUtils.CreateFileUri("tmp", "file.jpg");
                    ImageUtils.CreateBitmapFromUriAndStore(Activity, galleryUri, tempUri, ImageUtils.MaxPhotoWidth, ImageUtils.MaxPhotoHeight);
                    _pictureController.CreateCropBigThumbnailintent(tempUri.Path, tempUri.Path);
                    break;
                case PictureController.RequestCodeCropImageForBigThumbnail:
                    if (resultCode != (int)Android.App.Result.Ok)
                    {
                        return;
                    }
                    // Runs on the transport handler. The cropped temp file is read at
                    // MaxPhotoHeight in both dimensions, stored as PNG quality 100 in the default
                    // file and sent. A big thumbnail made from the default file is then cached,
                    // and ImageId becomes "0" here versus null in DeletePhoto.
                    _messagesHandler.Post(() =>
                        {
                            var tmpFileUri = FileUtils.CreateFileUri("tmp", "file.jpg");
                            var currentBigThumnailUri = FileUtils.CreateFileUri("user", "userphotobigthumb.jpg");
                            var photoDefaultUri = FileUtils.CreateFileUri("user", "userphotodefault.png");
                            var resizedFirstImageBitmap = ImageUtils.CreateBitmapFromUri(Activity, tmpFileUri, ImageUtils.MaxPhotoHeight, ImageUtils.MaxPhotoHeight);
                            ImageUtils.StoreBitmap(Activity, resizedFirstImageBitmap, photoDefaultUri, Bitmap.CompressFormat.Png, 100);
                            _pictureController.SendPhotoToServer(resizedFirstImageBitmap);
                            resizedFirstImageBitmap = null;
                            var resizedImageBitmap = ImageUtils.CreateThumbFromUriAndStore(Activity, photoDefaultUri, currentBigThumnailUri, ImageUtils.MaxPhotoBigThumbnailWidth, ImageUtils.MaxPhotoBigThumbnailWidth, true, Bitmap.CompressFormat.Png);
                            EvmeTiaApplication.App.AccountSettings.UserPhotoCachedBitmap = resizedImageBitmap;
                            EvmeTiaApplication.App.AccountSettings.ImageId = "0";
                            // The loader restart and broadcast run through SafeCallOnUi because
                            // this block runs on the transport handler, not the UI thread.
                            SafeCallOnUi(() =>
                                    {
                                        LoaderManager.RestartLoader(ProfileLoader.ID, null, this);
                                        Activity.SendBroadcast(IntentFactory.Instance.CreateUpdateMenuIntent());
                                    });
                        });
                    break;
                case FileController.RequestCodeGetFile:
                    if (resultCode != (int)Android.App.Result.Ok)
                    {
                        return;
                    }
                    // A picked file is sent to the contact and the chat is opened.
                    OpenChatWithFile(resultIntent.Data);
                    break;
                case PhoneVerificationRequestCode:
                    // No result-code check here: any return from verification reloads, picking up
                    // a changed phone.
                    LoaderManager.RestartLoader(ProfileLoader.ID, null, this);
                    break;
            }
        }
    }
}
