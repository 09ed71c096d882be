/*
 * Lays out the sliding menu as one flat list whose row type follows from position alone. Row 0 is
 * the own profile, row 1 the navigation block, row 2 the requests header, and every later row one
 * request. SetData replaces the requests and the unread count and redraws everything. Click
 * handlers are attached once when a holder is made and call the ISlidingMenuCallback passed in.
 * OnBindViewHolder then fills each holder from the account settings, the unread count or the
 * request list.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Com.Evmetia.Ims.Screens.SlideMenu.Wrappers;
using Com.Evmetia.Ims.Screens.Util;
using Mono.EvmeTia.Core.BL.Models;

namespace Com.Evmetia.Ims.Screens.SlideMenu
{
	/// <summary>
	/// Rows of the sliding menu: the own profile, the navigation block, then the pending contact
	/// requests under a header. Taps go to the ISlidingMenuCallback of the hosting activity.
	/// </summary>
	public class SlidingMenuAdapter : RecyclerView.Adapter
	{
		#region Screen ids

		/// <summary>
		/// These values are handed to ISlidingMenuCallback.NavigateToScreen. ScreenProfile comes
		/// from the profile row and the others from the navigation buttons.
		/// </summary>
		public const int ScreenStatus = 0;
		public const int ScreenContacts = 1;
		public const int ScreenMessages = 2;
		public const int ScreenSettings = 3;
		public const int ScreenExit = 4;
		public const int ScreenProfile = 5;

		#endregion

		private const int ProfileViewType = 0;
		private const int NavigationViewType = 1;
		private const int HeaderViewType = 2;
		private const int NotificationViewType = 3;

		/// <summary>
		/// Profile and navigation rows are always there; requests add a header and one row each.
		/// </summary>
		private const int FixedRowsCount = 2;

		private readonly Context _context;
		private readonly ISlidingMenuCallback _callback;
		private List<Contact> _requests = new List<Contact>();
		private int _unreadChatsCount;

		public SlidingMenuAdapter(Context context, ISlidingMenuCallback callback)
		{
			_context = context;
			_callback = callback;
		}

		public void SetData(IEnumerable<Contact> requests, int unreadChatsCount)
		{
			// Copies the sequence, so later changes to the caller's collection don't shift rows
			// until the next SetData.
			_requests = new List<Contact>(requests);
			_unreadChatsCount = unreadChatsCount;
			NotifyDataSetChanged();
		}

		public override int ItemCount
		{
			// With 3 requests there are 2 fixed rows, 1 header and 3 request rows, giving 6. With
			// none the header is left out too, giving 2.
			get { return FixedRowsCount + (_requests.Count > 0 ? _requests.Count + 1 : 0); }
		}

		public override int GetItemViewType(int position)
		{
			switch (position)
			{
				case 0:
					return ProfileViewType;
				case 1:
					return NavigationViewType;
				// Position 2 is reached only when requests exist, because ItemCount stops at 2
				// otherwise.
				case FixedRowsCount:
					return HeaderViewType;
				default:
					return NotificationViewType;
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var inflater = LayoutInflater.From(parent.Context);
			switch (viewType)
			{
				case ProfileViewType:
					var profileHolder = new SlidingContactHeaderHolder(inflater.Inflate(Resource.Layout.sliding_menu_profile, parent, false));
					// Handlers are attached here, once per holder, so binding a recycled holder
					// doesn't stack extra handlers.
					profileHolder.ItemView.Click += (sender, e) => _callback.NavigateToScreen(ScreenProfile);
					return profileHolder;
				case NavigationViewType:
					var navigationHolder = new SlidingNavigationHolder(inflater.Inflate(Resource.Layout.sliding_menu_navigation, parent, false));
					navigationHolder.NavStatus.Click += (sender, e) => _callback.NavigateToScreen(ScreenStatus);
					navigationHolder.NavContacts.Click += (sender, e) => _callback.NavigateToScreen(ScreenContacts);
					navigationHolder.NavMessages.Click += (sender, e) => _callback.NavigateToScreen(ScreenMessages);
					navigationHolder.NavSettings.Click += (sender, e) => _callback.NavigateToScreen(ScreenSettings);
					navigationHolder.NavExit.Click += (sender, e) => _callback.NavigateToScreen(ScreenExit);
					return navigationHolder;
				case HeaderViewType:
					return new SlidingHeaderHolder(inflater.Inflate(Resource.Layout.sliding_menu_header, parent, false));
				default:
					var notificationHolder = new SlidingNotificationHolder(inflater.Inflate(Resource.Layout.sliding_menu_notification, parent, false));
					// The buttons read the row's position when tapped, so a recycled holder acts on
					// the contact it shows at that moment.
					notificationHolder.OpenProfileBtn.Click += (sender, e) => _callback.OpenProfile(GetRequest(notificationHolder.Position));
					notificationHolder.AcceptBtn.Click += (sender, e) => _callback.ConfirmContact(GetRequest(notificationHolder.Position));
					notificationHolder.DeclineBtn.Click += (sender, e) => _callback.DeclineContact(GetRequest(notificationHolder.Position));
					return notificationHolder;
			}
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			// The holder's class, not the position, picks the branch. After the three checks a
			// notification holder is the only kind left.
			var profileHolder = holder as SlidingContactHeaderHolder;
			if (profileHolder != null)
			{
				var settings = EvmeTiaApplication.App.AccountSettings;
				profileHolder.ContactName.Text = settings.UserName;
				profileHolder.ContactId.Text = settings.UserId.ToString();
				// The profile row reads the account settings on every bind, so a redraw after they
				// change shows the new name, photo and status.
				profileHolder.ContactPhoto.SetImageBitmap(settings.UserPhotoCachedBitmap);
				profileHolder.ContactPhoto.SetStatus(settings.UserStatus);
				return;
			}

			var navigationHolder = holder as SlidingNavigationHolder;
			if (navigationHolder != null)
			{
				navigationHolder.NewMessagesView.Text = _unreadChatsCount.ToString();
				// Zero unread chats hides the badge instead of showing 0.
				navigationHolder.NewMessagesView.Visibility = _unreadChatsCount > 0 ? ViewStates.Visible : ViewStates.Gone;
				return;
			}

			var headerHolder = holder as SlidingHeaderHolder;
			if (headerHolder != null)
			{
				headerHolder.HeaderText.Text = _context.GetString(Resource.String.sliding_menu_requests_header);
				return;
			}

			var notificationHolder = (SlidingNotificationHolder)holder;
			var contact = GetRequest(position);
			notificationHolder.TitleField.Text = string.Format(_context.GetString(Resource.String.notofication_contact_inited_you_as_contact), contact.Name);
			// Cleared on each bind so a recycled holder never keeps an earlier text.
			notificationHolder.TimeField.Text = string.Empty;
			notificationHolder.PhotoView.SetStatus(contact);
			EvmeTiaApplication.App.ImageLoader.LoadImage(ImageRequestBuilder.SmallThumbnailRequest(contact.UserId, contact.IconNameID).Build(), notificationHolder.PhotoView);
		}

		private Contact GetRequest(int position)
		{
			// Skips the two fixed rows and the header, so position 3 maps to index 0 and position
			// 5 to index 2.
			return _requests[position - FixedRowsCount - 1];
		}
	}
}
