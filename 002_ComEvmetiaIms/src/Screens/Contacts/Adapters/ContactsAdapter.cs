/*
 * Feeds a list view from two lists through one index space. Positions below the request count map
 * to requests, and the rest map to contacts shifted down by that count. SetData fills both lists.
 * GetView binds each row and wires the accept and decline buttons once per inflated view; those
 * buttons find their contact through the position stored in the view's Tag at bind time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Utilities.PhotoUtils;
using Mono.EvmeTia.Core.BL.Models;

namespace Com.Evmetia.Ims.Screens.Contacts.Adapters
{
    /// <summary>
    /// Roster rows: the contact requests first, each with accept and decline buttons, then the
    /// contacts. A row's view carries its position in Tag.
    /// </summary>
    public class ContactsAdapter : BaseAdapter
    {
        private readonly Activity _activity;
        private readonly Func<int> _getProfileId;
        private readonly Action<Contact> _onAccept;
        private readonly Action<Contact> _onDecline;
        /// <summary>
        /// Both lists start empty, so Count is 0 before the first SetData.
        /// </summary>
        private List<Contact> _requests = new List<Contact>();
        private List<Contact> _contacts = new List<Contact>();

        public ContactsAdapter(Activity activity, Func<int> getProfileId, Action<Contact> onAccept, Action<Contact> onDecline)
        {
            _activity = activity;
            _getProfileId = getProfileId;
            _onAccept = onAccept;
            _onDecline = onDecline;
        }

        /// <summary>
        /// Contacts that are also requests are shown once, as requests. The caller redraws.
        /// </summary>
        public void SetData(IEnumerable<Contact> requests, IEnumerable<Contact> contacts)
        {
            _requests = requests.ToList();
            // The ID set makes the filter one lookup per contact. With requests {3, 7} and
            // contacts {1, 3, 5}, the rows become 3, 7, 1, 5 and Count is 4.
            var requestIds = new HashSet<int>(_requests.Select(c => c.ID));
            _contacts = contacts.Where(c => !requestIds.Contains(c.ID)).ToList();
        }

        public override int Count
        {
            get { return _requests.Count + _contacts.Count; }
        }

        public Contact GetContact(int position)
        {
            // With 2 requests, position 1 is the second request and position 3 is the contact at
            // index 1. A position outside 0..Count-1 throws from the list indexer.
            return position < _requests.Count ? _requests[position] : _contacts[position - _requests.Count];
        }

        public bool IsRequest(int position)
        {
            return position < _requests.Count;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            // The contact's ID serves as the row id.
            return GetContact(position).ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                // Handlers are attached only when a view is inflated, so a recycled view keeps
                // them. They read Tag at click time, which holds the position last bound to that
                // view.
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.layout_contacts_list_item, parent, false);
                var view = convertView;
                view.FindViewById(Resource.Id.contact_item_accept).Click += (s, e) => _onAccept(GetContact((int)view.Tag));
                view.FindViewById(Resource.Id.contact_item_decline).Click += (s, e) => _onDecline(GetContact((int)view.Tag));
            }
            // Set on every bind, recycled or not, so the click handlers above act on the row now
            // shown.
            convertView.Tag = position;

            var contact = GetContact(position);
            var photoView = convertView.FindViewById<AvatarView>(Resource.Id.contact_item_photo);
            EvmeTiaApplication.App.ImageLoader.LoadImage(ImageRequestBuilder.SmallThumbnailRequest(contact.UserId, contact.IconNameID).Build(), photoView);
            photoView.SetStatus(contact);
            convertView.FindViewById<TextView>(Resource.Id.contact_item_name).Text = contact.Name;
            convertView.FindViewById<TextView>(Resource.Id.contact_item_id).Text = UserDataUtils.FormatUserId(contact.UserId);
            convertView.FindViewById(Resource.Id.contact_item_request_actions).Visibility = IsRequest(position) ? ViewStates.Visible : ViewStates.Gone;
            // Marks the contact shown in the tablet's profile pane; on phones the id is -1.
            convertView.Activated = contact.ID == _getProfileId();
            return convertView;
        }
    }
}
