/*
 * Shows the roster through a loader. ContactsLoader reads the requests and the contacts,
 * OnLoadFinished hands both to ContactsAdapter, and the host activity, reached through
 * IContactsCallbacks, opens profiles and supplies the marked id. Contact change and status events
 * restart the loader after a short delay. The accept and decline buttons go to a
 * ContactSubscriptionController, whose progress dialog is dismissed when the change event arrives.
 * The host activity must implement IContactsCallbacks, because its methods are called without a
 * null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.Screens.Contacts.Adapters;
using Com.Evmetia.Ims.Screens.Controllers;
using Com.Evmetia.Ims.Screens.Util;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Models;

namespace Com.Evmetia.Ims.Screens.Contacts.Fragments
{
    /// <summary>
    /// The roster: contact requests (accept or decline) above the contacts. Tapping a row opens
    /// the contact's profile; on tablets the first contact is opened when nothing else was asked
    /// for.
    /// </summary>
    public class ContactsListFragment : BaseFragment, Android.Support.V4.App.LoaderManager.ILoaderCallbacks
    {
        private IContactsCallbacks _contactsCallbacks;
        private ContactsAdapter _adapter;
        private ContactSubscriptionController _subscriptionController;
        private Action _restartLoaderAction;
        /// <summary>
        /// Set once the tablet has opened the first contact, so later reloads leave the profile
        /// pane alone. It is false again only in a new fragment instance.
        /// </summary>
        private bool _profileFirstLoad;

        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
            _contactsCallbacks = activity as IContactsCallbacks;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.layout_contacts_list, container, false);
            _subscriptionController = new ContactSubscriptionController(Activity);
            // The adapter takes the controller's methods as its button actions, so accepting or
            // declining runs on this controller.
            _adapter = new ContactsAdapter(Activity, _contactsCallbacks.GetProfileId, _subscriptionController.ConfirmContact, _subscriptionController.DeclineContact);

            var list = view.FindViewById<ListView>(Resource.Id.contacts_list_view);
            list.Adapter = _adapter;
            list.EmptyView = view.FindViewById(Android.Resource.Id.Empty);
            list.ItemClick += (s, e) => _contactsCallbacks.OpenProfile(_adapter.GetContact(e.Position).ID);

            // One delegate instance is kept so that RemoveCallbacks can find and cancel the
            // pending post.
            _restartLoaderAction = () =>
            {
                // The post may run after the fragment is detached, and this check skips the
                // restart in that case.
                if (IsAdded)
                {
                    LoaderManager.RestartLoader(ContactsLoader.ID, null, this);
                }
            };
            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // The subscriptions are added here and removed in OnDestroyView, so events reach the
            // fragment only while it has a view.
            EventBusSubscriber.Subscribe<ContactChangeEvent, ContactChangeEventArgs>(OnContactChange);
            EventBusSubscriber.Subscribe<ContactStatusEvent, ContactStatusEventArgs>(OnContactStatusChange);
            LoaderManager.InitLoader(ContactsLoader.ID, null, this);
        }

        public override void OnDestroyView()
        {
            EventBusSubscriber.UnSubscribe<ContactChangeEvent, ContactChangeEventArgs>(OnContactChange);
            EventBusSubscriber.UnSubscribe<ContactStatusEvent, ContactStatusEventArgs>(OnContactStatusChange);
            _uiHandler.RemoveCallbacks(_restartLoaderAction);
            base.OnDestroyView();
        }

        /// <summary>
        /// The profile pane shows another contact: the marked row changes.
        /// </summary>
        public void OnProfileLoaded(int contactId)
        {
            if (_adapter != null)
            {
                _adapter.NotifyDataSetChanged();
            }
        }

        #region LoaderManager.ILoaderCallbacks

        public Android.Support.V4.Content.Loader OnCreateLoader(int id, Bundle args)
        {
            return new ContactsLoader(Activity);
        }

        public void OnLoaderReset(Android.Support.V4.Content.Loader loader) { }

        public void OnLoadFinished(Android.Support.V4.Content.Loader loader, Java.Lang.Object data)
        {
            var contactsLoader = (ContactsLoader)loader;
            _adapter.SetData(contactsLoader.Requests, contactsLoader.GetContacts());
            _adapter.NotifyDataSetChanged();
            // All four conditions must hold: a tablet, the first load, at least one row, and no
            // contact asked for by the host. Position 0 is the first request if any exist,
            // otherwise the first contact.
            if (EvmeTiaApplication.App.IsTablet && !_profileFirstLoad && _adapter.Count > 0 && !_contactsCallbacks.HasSpecificContactToOpen())
            {
                _profileFirstLoad = true;
                _contactsCallbacks.OpenProfile(_adapter.GetContact(0).ID);
            }
        }

        #endregion LoaderManager.ILoaderCallbacks

        #region IEventBus

        private void OnContactChange(ContactChangeEventArgs args)
        {
            // An accepted or declined request ends with this event.
            SafeCallOnUi(() => _subscriptionController.DismissProgressDialog());
            RestartLoader();
        }

        private void OnContactStatusChange(ContactStatusEventArgs args)
        {
            RestartLoader();
        }

        #endregion IEventBus

        /// <summary>
        /// Bursts of events within 100 ms lead to one reload.
        /// </summary>
        private void RestartLoader()
        {
            _uiHandler.RemoveCallbacks(_restartLoaderAction);
            // Each event cancels the pending restart and posts a new one. Events arriving 40 ms
            // apart therefore keep pushing the reload back until 100 ms pass with none.
            _uiHandler.PostDelayed(_restartLoaderAction, 100);
        }
    }

    /// <summary>
    /// Loads the contacts and, in the same pass, the contact requests.
    /// </summary>
    public class ContactsLoader : DataLoader<Contact>
    {
        /// <summary>
        /// The new modifier hides the inherited ID. InitLoader and RestartLoader both pass this
        /// value, so they address the same loader.
        /// </summary>
        public new const int ID = 6236;

        public ContactsLoader(Context context) : base(context)
        {
        }

        public IEnumerable<Contact> Requests { get; private set; }

        public IEnumerable<Contact> GetContacts()
        {
            return _data;
        }

        protected override IEnumerable<Contact> LoadQueryableInBackground()
        {
            // Requests is set before the contacts are returned, so OnLoadFinished reads both from
            // the same load.
            Requests = EvmeTiaApplication.App.Core.Contact.GetContactsRequiredSubscribtion().ToList();
            return EvmeTiaApplication.App.Core.Contact.GetContacts().ToList();
        }
    }
}
