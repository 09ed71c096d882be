/*
 * Supplies the rows of the settings category list to a RecyclerView and tracks which row is
 * selected. Every row shares the listener passed in and keeps its ViewHolder in the view's Tag, so
 * that listener can find the clicked position. The selection is drawn only on tablets. It survives
 * recreation through OnSaveInstanceState and the bundle given to the constructor.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Com.Evmetia.Ims.Screens.Settings
{
	class SettingsCategoriesAdapter : RecyclerView.Adapter
	{
		private const string SelectedPosExtra = "SelectedPosExtra";

		private View.IOnClickListener _listener;
		private IList<CategoryItem> _items;
		private bool _isTablet = EvmeTiaApplication.App.IsTablet;
		private int _selectedPosition;

		public SettingsCategoriesAdapter(View.IOnClickListener listener, IList<CategoryItem> items, Bundle savedInstanceState)
		{
			_listener = listener;
			_items = items;
			// Restores the saved selection, or starts at row 0 when there is no saved state or no
			// value under SelectedPosExtra.
			_selectedPosition = (savedInstanceState != null) ? savedInstanceState.GetInt(SelectedPosExtra, 0) : 0;
		}

		public void OnSaveInstanceState(Bundle outState)
		{
			outState.PutInt(SelectedPosExtra, _selectedPosition);
		}

		public void SetSelectedItem(int position)
		{
			// Phones ignore selection. On tablets NotifyDataSetChanged rebinds every row, so the
			// previously activated row is cleared.
			if (_isTablet)
			{
				_selectedPosition = position;
				NotifyDataSetChanged();
			}
		}

		public Android.Support.V4.App.Fragment GetFragment(int position)
		{
			return _items[position].ContentFragment;
		}
		
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.SettingsCategoryItem, parent, false);
			var viewHolder = new ViewHolder(view);
			view.Tag = viewHolder;
			view.SetOnClickListener(_listener);
			return viewHolder;
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			// A row is activated only on tablets and only at the selected position, and the last
			// row hides its separator; with 5 items, only position 4 does.
			var item = _items[position];
			((ViewHolder)holder).Bind(_items[position], _isTablet && _selectedPosition == position, position == _items.Count - 1);
		}

		public override int ItemCount
		{
			get { return _items.Count; }
		}		
	}	

	class ViewHolder : RecyclerView.ViewHolder
	{
		/// <summary>
		/// JNI constructor the Xamarin runtime uses when it wraps an existing Java object.
		/// </summary>
		public ViewHolder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			
		}

		public ViewHolder(View itemView) : base(itemView)
		{
			Icon = (ImageView) itemView.FindViewById(Resource.Id.icon);
			Title = (TextView) itemView.FindViewById(Resource.Id.title);
			Summary = (TextView) itemView.FindViewById(Resource.Id.summary);
			Separator = itemView.FindViewById(Resource.Id.separator);
		}

		public void Bind(CategoryItem item, bool activated, bool isLast)
		{
			Title.Text = item.Title;
			Summary.Text = item.Summary;
			Icon.SetImageResource(item.Icon);
			// Invisible, unlike Gone, keeps the separator's space in the layout.
			Separator.Visibility = (isLast) ? ViewStates.Invisible : ViewStates.Visible;
			ItemView.Activated = activated;
		}

		public ImageView Icon { get; private set; }
		public TextView Title { get; private set; }
		public TextView Summary { get; private set; }
		public View Separator { get; private set; }
	}
}
