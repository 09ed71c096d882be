/*
 * Lets the user search contacts remotely with typed text and add one of the results. Pressing the
 * search button saves the text and starts a RemoteContactsLoader built from it, or restarts that
 * loader after a 100 ms delay. Each finished load passes the loader to the adapter, shows a toast
 * when nothing was found and hides the keyboard. Picking a result posts AddContactFromGlobal to
 * the transport handler and blocks further searches until the next load finishes. A
 * ContactChangeEvent for a new contact closes the activity, and the search text survives
 * recreation through the saved state bundle.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Actions.Navigation;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Utilities.LoggerUtils;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Events;

namespace Com.Evmetia.Ims.Screens.Compose
{
    public class FindContactRemoteFragment : BaseFragment, LoaderManager.ILoaderCallbacks
    {
        /// <summary>
        /// Bundle key for the search text; it is written only when the text is non-empty and read
        /// back in OnCreate.
        /// </summary>
        private const string SearchTextExtra = "SearchTextExtra";

        private EvmeTiaLogger _logger;

        private Handler _messageHandler;

        private RecyclerView _recyclerView;

        private EditText _searchEditText;

        private View _tabletListContentSeparator;

        private ParticipantsAdapter _adapter;

        private Action _restartLoaderAction;

        private String _searchText;

        private RemoteContactsLoader _loader;

        /// <summary>
        /// The adapter is attached to the RecyclerView only on the first finished load, so the list
        /// has no adapter until results arrive.
        /// </summary>
        private bool _isFirstLoaded = true;

        /// <summary>
        /// Set by AddContact and cleared by the next OnLoadFinished. While it is set, Search
        /// returns at once and the no-results toast is suppressed.
        /// </summary>
        private bool _isAddingContact = false;

        public static FindContactRemoteFragment Create()
        {
            return new FindContactRemoteFragment
            {
                Arguments = new Bundle()
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (!EvmeTiaApplication.App.IsTablet)
            {
                HasOptionsMenu = true;
            }

            // The restart runs after a delay from RestartLoader. The IsAdded check skips it if the
            // fragment was detached in the meantime.
            _restartLoaderAction = new Action(() =>
            {
                if (IsAdded)
                {
                    LoaderManager.RestartLoader(RemoteContactsLoader.ID, null, this);
                }
            });

            // AddContact posts its core call through this handler instead of making it directly in
            // the adapter callback.
            _messageHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.Transport);
            _logger = EvmetiaLoggerFactory.CreateLogger(typeof(FindContactRemoteFragment).Name);

            if (savedInstanceState != null)
            {
                // The restored text is what OnCreateLoader gives a recreated RemoteContactsLoader.
                _searchText = savedInstanceState.GetString(SearchTextExtra);
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            if (_adapter != null)
            {
                // The adapter writes its own state into the same bundle, which OnCreateView later
                // passes back to CreateForAdding.
                _adapter.OnSaveInstanceState(outState);
            }

            if (!string.IsNullOrEmpty(_searchText))
            {
                outState.PutString(SearchTextExtra, _searchText);
            }

            base.OnSaveInstanceState(outState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_find_contact, container, false);

            _searchEditText = (EditText)view.FindViewById(Resource.Id.search_uid);

            _recyclerView = (RecyclerView)view.FindViewById(Resource.Id.recycler);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));

            _tabletListContentSeparator = view.FindViewById(Resource.Id.tabletListContentSeparator);

            _adapter = ParticipantsAdapter.CreateForAdding(Activity, AddContact, savedInstanceState);
            view.FindViewById<Button>(Resource.Id.search_button).Click += Search;

            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            if (!EvmeTiaApplication.App.IsTablet)
            {
                // On phones the host must be an ActionBarActivity, because the result of the cast
                // is used without a null check.
                ActionBarActivity activity = Activity as ActionBarActivity;
                activity.SupportActionBar.SetDisplayShowTitleEnabled(true);
                activity.SupportActionBar.SetHomeButtonEnabled(true);
            }
            Mono.EvmeTia.Core.BL.Events.EventBusSubscriber.Subscribe<ContactChangeEvent, ContactChangeEventArgs>(OnContactChange);
            EventBusSubscriber.Subscribe<ContactStatusEvent, ContactStatusEventArgs>(OnContactStatusChange);

            // After recreation the loader is reconnected, or created again with the restored
            // search text.
            if (savedInstanceState != null && !string.IsNullOrEmpty(_searchText))
            {
                LoaderManager.InitLoader(RemoteContactsLoader.ID, null, this);
            }
        }

        public override void OnDestroyView()
        {
            // Mirrors the two subscriptions made in OnActivityCreated, which runs again each time
            // the view is recreated.
            Mono.EvmeTia.Core.BL.Events.EventBusSubscriber.UnSubscribe<ContactChangeEvent, ContactChangeEventArgs>(OnContactChange);
            EventBusSubscriber.UnSubscribe<ContactStatusEvent, ContactStatusEventArgs>(OnContactStatusChange);

            base.OnDestroyView();
        }

        public Android.Support.V4.Content.Loader OnCreateLoader(int id, Bundle args)
        {
            // The loader is built from the current _searchText, so a restart after Search queries
            // the newly typed text.
            return new RemoteContactsLoader(Activity, _searchText);
        }

        public void OnLoadFinished(Android.Support.V4.Content.Loader loader, Java.Lang.Object data)
        {
            if (_isFirstLoaded)
            {
                _isFirstLoaded = false;
                _recyclerView.SetAdapter(_adapter);
            }
            // Kept so Search can tell that a loader has already delivered, and so RestartLoader
            // can ask it about a contact.
            _loader = (RemoteContactsLoader)loader;

            _adapter.SetListData(_loader);

            if (EvmeTiaApplication.App.IsTablet)
            {
                // The separator shows only for more than one item. For example, 3 items make it
                // visible and 1 item hides it.
                _tabletListContentSeparator.Visibility = (_adapter.ItemCount) > 1 ? ViewStates.Visible : ViewStates.Gone;
            }

            // A count of exactly 1 counts as no results. After AddContact the flag sends even a
            // one-item load to the else branch, which clears the flag without a toast.
            if (!_isAddingContact && _adapter.ItemCount == 1)
            {
                Toast.MakeText(Activity, GetString(Resource.String.no_search_results), ToastLength.Short).Show();
            }else{
                _isAddingContact = false;
            }

            EvmeTiaApplication.App.HideKeyboard(View);
        }

        public void OnLoaderReset(Android.Support.V4.Content.Loader loader)
        {
            // Do Nothing
        }

        /// <summary>
        /// Adds the contact.
        /// </summary>
        /// <param name="contact">Contact.</param>
        private void AddContact(Contact contact)
        {
            _isAddingContact = true;
            _messageHandler.Post(() =>
            {
                EvmeTiaApplication.App.Core.Contact.AddContactFromGlobal(contact);
            });
        }

        private void Search(object sender, EventArgs eventArgs)
        {
            if (_isAddingContact)
            {
                return;
            }
            _logger.D("Search ...");
            _searchText = _searchEditText.Text;
            // InitLoader would hand back the existing loader with its old text. So once a load has
            // finished, a new search must go through RestartLoader instead.
            if (_loader == null)
            {
                LoaderManager.InitLoader(RemoteContactsLoader.ID, null, this);
                return;
            }

            RestartLoader();
        }

        public void OnContactChange(ContactChangeEventArgs args)
        {
            if (Activity != null)
            {
                if (args.IsNewContact){
                    // The host activity is finished only while the fragment is attached, and only
                    // for new-contact events.
                    Activity.Finish();
                }
            }
        }
        public void OnContactStatusChange(ContactStatusEventArgs args)
        {
        }
        /// <summary>
        /// Restarts the loader.
        /// We need this mechanism because global contacts search is asynchronous
        /// and we couldn't say when a result will be ready
        /// </summary>
        /// <param name="contact">Contact.</param>
        private void RestartLoader(Contact contact = null)
        {
            if (_loader != null)
            {
                // Search passes no contact, so every search with an existing loader schedules a
                // restart. RemoveCallbacks then PostDelayed merges bursts: two clicks 40 ms apart
                // give one restart, 100 ms after the second.
                if (contact == null || _loader.HasContact(contact))
                {
                    _uiHandler.RemoveCallbacks(_restartLoaderAction);
                    _uiHandler.PostDelayed(_restartLoaderAction, 100);
                }
            }
        }

    }
}
