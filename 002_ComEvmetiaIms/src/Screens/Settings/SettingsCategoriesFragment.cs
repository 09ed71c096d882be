/*
 * Shows the settings categories as a list. On a click it marks the row selected and asks the
 * hosting activity, through SettingsCallback, to show that category's fragment. The adapter and
 * its items are rebuilt in OnActivityCreated from PrepareItems, and the adapter's selection is
 * saved with the fragment state. The activity title is set here only on phones.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Android.Support.V4.Widget;
using Com.Evmetia.Ims.Screens.Billing;

namespace Com.Evmetia.Ims.Screens.Settings
{
	public class SettingsCategoriesFragment : BaseFragment, View.IOnClickListener
	{
		private SettingsCallback _settingsCallback;
		private RecyclerView _recyclerView;
		private SettingsCategoriesAdapter _adapter;

		public static SettingsCategoriesFragment Create()
		{
			return new SettingsCategoriesFragment
			{
				Arguments = new Bundle()
			};
		}

		public override void OnAttach(Activity activity)
		{
			base.OnAttach(activity);
			// The hosting activity must implement SettingsCallback; otherwise this field is null
			// and OnClick throws when it opens a fragment.
			_settingsCallback = activity as SettingsCallback;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);						
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.PreferenceContent, container, false);

			// The fragment returns this RecyclerView as its view, not the inflated root.
			_recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recycler_view);  
			_recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));

			return _recyclerView;
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);

			// Passing savedInstanceState lets the adapter restore the selected row after
			// recreation. The items, and the fragments they hold, are new on every call.
			_adapter = new SettingsCategoriesAdapter(this, PrepareItems(), savedInstanceState);
			_recyclerView.SetAdapter(_adapter);

			if (!EvmeTiaApplication.App.IsTablet)
			{
				Activity.Title = GetString(Resource.String.settings_label);
			}
		}

		public void OnClick(View v)
		{
			// The position comes from the ViewHolder the adapter stored in the row's Tag. The
			// selection is updated before the fragment opens.
			var position = ((ViewHolder) v.Tag).Position;
			_adapter.SetSelectedItem(position);
			_settingsCallback.OpenFragment(_adapter.GetFragment(position));
		}

		private IList<CategoryItem> PrepareItems()
		{
			// Each category gets a fresh fragment instance on every rebuild.
			var items = new List<CategoryItem>(5);
			items.Add(new CategoryItem{Icon = Resource.Drawable.ic_preference_notifications, Title = GetString(Resource.String.settings_notifications_category), Summary = GetString(Resource.String.preferences_category_summary_notifications), ContentFragment = SettingsNotificationsFragment.Create()});
			items.Add(new CategoryItem{Icon = Resource.Drawable.ic_preference_ui, Title = GetString(Resource.String.settings_ui_category), Summary = GetString(Resource.String.preferences_category_summary_ui), ContentFragment = SettingsUIFragment.Create()});
			items.Add(new CategoryItem{Icon = Resource.Drawable.ic_preference_more, Title = GetString(Resource.String.preferences_category_label_more), Summary = GetString(Resource.String.preferences_category_summary_more), ContentFragment = new SettingsMoreFragment()});
			items.Add(new CategoryItem{Icon = Resource.Drawable.ic_preference_privacy, Title = GetString(Resource.String.security), Summary = GetString(Resource.String.preferences_category_summary_security), ContentFragment = new SettingsSecurityFragment()});
			items.Add(new CategoryItem{Icon = Resource.Drawable.ic_premium_user, Title = GetString(Resource.String.billing_evmetia_premium), Summary = GetString(Resource.String.billing_go_premium_now), ContentFragment = new BillingFragment()});

			return items;
		}

		public override void OnDestroyView()
		{			
			base.OnDestroyView();
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			// The adapter exists only after OnActivityCreated, so state may be saved before it is
			// there.
			if (_adapter != null)
			{
				_adapter.OnSaveInstanceState(outState);
			}
			base.OnSaveInstanceState(outState);
		}
	}

	/// <summary>
	/// One row of the category list: an icon resource, two texts and the fragment opened when the
	/// row is clicked.
	/// </summary>
	class CategoryItem : Java.Lang.Object
	{
		public int Icon { get; set; }
		public string Title { get; set; }
		public string Summary { get; set; }

		public Android.Support.V4.App.Fragment ContentFragment { get; set; }
	}
}
