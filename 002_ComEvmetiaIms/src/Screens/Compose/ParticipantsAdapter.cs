/*
 * Shows a chat's participants in a RecyclerView, followed by one blank footer row at the end. A
 * factory method fixes the mode, which decides which controls each row shows and what a click
 * does. Contacts are read by position from a DataLoader given later through SetListData. In Select
 * mode the adapter keeps a set of contact IDs and reports each toggle to a callback. In Add and
 * Delete modes it passes the clicked contact to a callback. The selected IDs can be saved to and
 * restored from a Bundle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Screens.Wrappers;
using Com.Evmetia.Ims.Utilities;
using Mono.EvmeTia.Core.BL.Models;

namespace Com.Evmetia.Ims.Screens.Compose
{
	public class ParticipantsAdapter : RecyclerView.Adapter, View.IOnClickListener
	{
		/// <summary>
		/// The mode is set once in the constructor and never changes, so every bind and click for
		/// this adapter follows the same branch.
		/// </summary>
		private enum SelectionMode
		{
			Add = 1,
			Select = 2,
			View = 3,
			Delete = 4
		}

		private const string SelectedParticipantsExtra = "SelectedParticipantsExtra";

		/// <summary>
		/// Only the last position uses the footer type. Every other position is a participant.
		/// </summary>
		private int ParticipantViewType = 0;
		private int FooterViewType = 1;

		/// <summary>
		/// Holds Contact.ID values, not UserId. Because it is a set, adding the same ID twice has
		/// no effect.
		/// </summary>
		private readonly HashSet<int> _selectedParticipants = new HashSet<int>();
		private readonly SelectionMode _currentMode;
		/// <summary>
		/// Select mode sets this callback, Add and Delete set the one below, and View mode sets
		/// neither.
		/// </summary>
		public Action<bool, Contact> _participantSelectionChangedAction;
		public Action<Contact> _contactButtonAction;

		private DataLoader<Contact> _loader;

		/**
	    * List to manage selection
	    * @param context
	    * @param callback
	    * @param savedInstanceState
	    */
		public static ParticipantsAdapter CreateForSelection(Context context, Action<bool, Contact> callback, Bundle savedInstanceState)
		{
			return new ParticipantsAdapter(context, SelectionMode.Select, callback, savedInstanceState);
		}

		public static ParticipantsAdapter CreateForViewing(Context context, Bundle savedInstanceState)
		{
			return new ParticipantsAdapter(context, SelectionMode.View, savedInstanceState);
		}

		public static ParticipantsAdapter CreateForAdding(Context context, Action<Contact> callback, Bundle savedInstanceState)
		{
			return new ParticipantsAdapter(context, SelectionMode.Add, callback, savedInstanceState);
		}

		public static ParticipantsAdapter CreateForDeleting(Context context, Action<Contact> callback, Bundle savedInstanceState)
		{
			return new ParticipantsAdapter(context, SelectionMode.Delete, callback, savedInstanceState);
		}

		private ParticipantsAdapter(Context context, SelectionMode mode, Action<bool, Contact> callback, Bundle savedInstanceState)
			: this(context, mode, savedInstanceState)
		{
			_participantSelectionChangedAction = callback;
		}

		private ParticipantsAdapter(Context context, SelectionMode mode, Action<Contact> callback, Bundle savedInstanceState)
			: this(context, mode, savedInstanceState)
		{
			_contactButtonAction = callback;
		}

		private ParticipantsAdapter(Context context, SelectionMode mode, Bundle savedInstanceState)
		{
			_currentMode = mode;

			// A null bundle means a fresh start. Otherwise the saved IDs are merged into the
			// selection set.
			if (savedInstanceState != null)
			{
				SetSelectedParticipants(CommonUtils.ConvertBundleList(savedInstanceState.GetIntegerArrayList(SelectedParticipantsExtra)));
			}
		}

		public void OnSaveInstanceState(Bundle outState)
		{
			outState.PutIntegerArrayList(SelectedParticipantsExtra, CommonUtils.PrepareBundleList(_selectedParticipants));
		}

		public void SetListData(DataLoader<Contact> loader)
		{
			_loader = loader;
			// Rebinds every row, because the loader behind every position may have changed.
			NotifyDataSetChanged();
		}

		public void SetSelectedParticipants(IEnumerable<int> selectedParticipantsId)
		{
			// Adds to the existing set and never clears it, so IDs already selected stay selected.
			foreach (var id in selectedParticipantsId)
			{
				_selectedParticipants.Add(id);
			}
		}

		public Contact GetParticipantItem(int position)
		{
			// Returns null until SetListData has been called.
			return _loader == null ? null : _loader.GetEntity(position);
		}

		public override int ItemCount
		{
			get
			{
				// One extra slot is always reserved for the footer. With no loader the count is 1,
				// so only the footer shows. A loader with 3 contacts gives 4 items: positions 0 to
				// 2 are participants and position 3 is the footer.
				return _loader == null ? 1 : _loader.Count + 1;
			}
		}

		public override int GetItemViewType(int position)
		{
			if (position == ItemCount - 1)
				return FooterViewType;
			return ParticipantViewType;
		}

		public int SelectedCount
		{
			get { return _selectedParticipants.Count; }
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			if (viewType == ParticipantViewType)
			{
				// attachToRoot is false because the RecyclerView adds the row to the parent
				// itself.
				var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_participant_item_add, parent, false);
				var holder = new ParticipantItemHolder(view);
				// Storing the holder in the Tag lets OnClick get it back from the clicked view.
				view.Tag = holder;
				view.SetOnClickListener(this);
				return holder;
			}

			// The footer is a bare view with no click listener, so it never reaches OnClick. Its
			// height comes from ImageUtils.GetPixelsFromDips(50f).
			var footerView = new View(parent.Context);
			footerView.LayoutParameters = new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent,
				ImageUtils.GetPixelsFromDips(50f));
			// The footer gets a ParticipantItemHolder whose properties are all null, because the
			// bare view has no children. OnBindViewHolder therefore skips the last position.
			var footerHolder = new ParticipantItemHolder(footerView);
			footerView.Tag = footerHolder;
			return footerHolder;
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			if (position != ItemCount - 1)
			{
				var item = GetParticipantItem(position);
				var participantHolder = ((ParticipantItemHolder)holder);
				var nameField = participantHolder.NameField;
				nameField.Text = item.Name;
				participantHolder.PhotoView.SetStatus(item);

				// The avatar's Tag remembers the UserId last loaded into it. The thumbnail request
				// is issued only when a recycled holder now shows a different contact.
				if ((long)participantHolder.PhotoView.Tag != item.UserId)
				{
					participantHolder.PhotoView.Visibility = ViewStates.Visible;
					participantHolder.PhotoView.Tag = item.UserId;
					EvmeTiaApplication.App.ImageLoader.LoadImage(
						ImageRequestBuilder.SmallThumbnailRequest(item.UserId, item.IconNameID).Build(),
						participantHolder.PhotoView, false);
				}

				switch (_currentMode)
				{
					case SelectionMode.Add:
						// Add mode shows the numeric UserId. Its button also routes to OnClick,
						// with the holder as the button's Tag.
						participantHolder.IdField.Visibility = ViewStates.Visible;
						participantHolder.IdField.Text = item.UserId.ToString();
						participantHolder.AddCheckbox.Visibility = ViewStates.Gone;
						participantHolder.AddButton.SetOnClickListener(this);
						participantHolder.AddButton.Tag = participantHolder;
						break;
					case SelectionMode.Select:
						participantHolder.AddButton.Visibility = ViewStates.Gone;
						participantHolder.AddCheckbox.Visibility = ViewStates.Gone;
						// The checkbox is hidden, but its Checked state still mirrors the
						// selection set, because OnClick reads it to decide which way to toggle.
						participantHolder.AddCheckbox.Checked = _selectedParticipants.Contains(item.ID);
						break;
					case SelectionMode.View:
						participantHolder.ControlsLayout.Visibility = ViewStates.Gone;
						break;
					case SelectionMode.Delete:
						participantHolder.AddCheckbox.Visibility = ViewStates.Gone;
						// Delete mode reuses the add button with a different icon and the same
						// click routing as Add.
						participantHolder.AddButton.SetImageResource(Resource.Drawable.ic_contact_withdraw);
						participantHolder.AddButton.SetOnClickListener(this);
						participantHolder.AddButton.Tag = participantHolder;
						break;
				}
			}
		}

		void View.IOnClickListener.OnClick(View v)
		{
			// Both a whole row and an add button carry the holder in their Tag, so this cast works
			// for either source. The holder's Position is the index into the loader.
			var viewHolder = (ParticipantItemHolder)v.Tag;
			var item = GetParticipantItem(viewHolder.Position);

			switch (_currentMode)
			{
				case SelectionMode.Select:
					// Toggles membership, and the callback receives the new state. For example,
					// tapping an unchecked row checks it, adds its ID, and reports true.
					if (!viewHolder.AddCheckbox.Checked)
					{
						viewHolder.AddCheckbox.Checked = true;
						_selectedParticipants.Add(item.ID);
					}
					else
					{
						viewHolder.AddCheckbox.Checked = false;
						_selectedParticipants.Remove(item.ID);
					}
					_participantSelectionChangedAction(viewHolder.AddCheckbox.Checked, item);
					break;
				// Add and Delete both hand the contact to the same callback. View mode matches no
				// case, so clicks do nothing.
				case SelectionMode.Add:
					_contactButtonAction(item);
					break;
				case SelectionMode.Delete:
					_contactButtonAction(item);
					break;
			}
		}

		public IEnumerable<int> GetSelectedParticipants()
		{
			// Returns the set itself, not a copy, so later changes show up through the returned
			// value.
			return _selectedParticipants;
		}
	}
}
