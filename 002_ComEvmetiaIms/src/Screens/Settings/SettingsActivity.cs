/*
 * Hosts the settings screens in one content container. On first creation it shows the category
 * list on phones or SettingsMoreFragment on tablets, and OpenFragment swaps in whatever fragment a
 * category chooses. Back navigation follows the fragment back stack, which only phones use.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Widget;
using Android.Views;
using Com.Evmetia.Ims.Screen.BaseComponents;

namespace Com.Evmetia.Ims.Screens.Settings
{
    [Activity (Label = "@string/settings_activity_name", Theme = "@style/Theme.EvmeTia.NoActionBar.Light", LaunchMode=Android.Content.PM.LaunchMode.SingleTask)]
	public class SettingsActivity : SlidingFragmentActivity, SettingsCallback
	{
		public static void Open(Activity activity)
		{
			activity.StartActivity(typeof (SettingsActivity));
		}

		protected override void OnCreate(Bundle bundle)
		{
			// The callback passed to the base OnCreate finishes the activity and reports the event
			// as handled.
			OnCreate(bundle, Resource.Layout.Settings, () =>
				{
					Finish();
					return true;
				});
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_action_back);

			// Skipped on recreation because the fragment manager restores the current fragment,
			// and a Replace here would discard it.
			if (bundle == null)
			{
				var fragment = SupportFragmentManager.BeginTransaction();

				fragment.Replace(Resource.Id.content,
					!EvmeTiaApplication.App.IsTablet ? SettingsCategoriesFragment.Create() : (Android.Support.V4.App.Fragment) SettingsMoreFragment.Create());

				fragment.Commit();
			}
		}

		public void OpenFragment(Android.Support.V4.App.Fragment fragment)
		{
			var transaction = SupportFragmentManager.BeginTransaction();

			// On phones the previous fragment goes on the back stack, so Back returns to the
			// category list; on tablets the content is simply replaced.
			if (!EvmeTiaApplication.App.IsTablet)
			{
				transaction.AddToBackStack(null);
			}

			transaction.Replace(Resource.Id.content, fragment);
			transaction.Commit();
		}
						
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// While the back stack holds entries, any selected item, including the home-up arrow,
			// pops it; otherwise the base handler runs.
			if (SupportFragmentManager.BackStackEntryCount > 0)
			{
				OnBackPressed();
				return true;
			}

			return base.OnOptionsItemSelected(item);			
		}
	}
}
