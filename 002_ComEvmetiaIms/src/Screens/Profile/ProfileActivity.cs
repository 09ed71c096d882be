/*
 * Shows one contact's profile full screen. The contact id travels in the "ContactIdExtra" intent
 * extra, and id 0 is the signed-in user, whom ProfileLoader builds from account settings. Because
 * the launch mode is SingleTask, opening another profile while this one exists goes to
 * OnNewIntent. There the same fragment is re-initialised with the new extras rather than a second
 * screen being created. The home/up action is handed to the fragment.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Java.Interop;

namespace Com.Evmetia.Ims.Screens.Profile
{
    [Activity(
        Theme = "@style/Theme.EvmeTia.NoActionBar.Dark", 
        Label = "@string/profile_activity_label", 
        LaunchMode = LaunchMode.SingleTask)]
    public class ProfileActivity : SlidingFragmentActivity
    {
        private ProfileFragment _profileFragment;

		public static void OpenProfile(Activity activity, int contactId)
		{
            var intent = new Intent(activity, typeof (ProfileActivity));
            intent.PutExtra("ContactIdExtra", contactId);
            activity.StartActivity(intent);
		}

        public static void OpenMyProfile(Activity activity)
        {
            OpenProfile(activity, 0);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The lambda reads _profileFragment only when it runs, and that field is assigned a
            // few lines below. So it needs the home handler to be invoked after OnCreate has
            // finished.
            base.OnCreate(savedInstanceState, Resource.Layout.profile_activity, () => { _profileFragment.OnHomeItemSelected(); return true; } );

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_action_previous_item);
			SupportActionBar.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.ab_new_empty_dark));

            _profileFragment = (ProfileFragment)SupportFragmentManager.FindFragmentById(Resource.Id.profileFragment);

            // Extras are applied only on a fresh start. When the activity is recreated from saved
            // state, they are not passed to the fragment again.
            if (savedInstanceState == default(Bundle))
            {
				_profileFragment.Init(Intent.Extras);
            }
        }

        protected override void OnNewIntent(Intent intent)
        {            
            base.OnNewIntent(intent);
            // Replacing Intent makes later reads of Intent.Extras see the newly requested contact
            // instead of the first launch's.
            Intent = intent;
            _profileFragment.Init(Intent.Extras);
        }
    }
}
