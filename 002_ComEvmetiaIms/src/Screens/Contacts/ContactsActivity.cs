/*
 * Shows the contacts list and, on tablets, a profile pane beside it in the same screen. On phones,
 * opening a profile starts a separate ProfileActivity instead. OnCreate takes both fragments from
 * the inflated layout, so _profileFragment stays null when the device is not a tablet. The public
 * methods fill the two callback interfaces: they open a profile, report the shown profile id, say
 * whether the launch intent names a contact, and pass a finished profile load on to the list
 * fragment.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.Screens.Contacts.Fragments;
using Com.Evmetia.Ims.Screens.Profile;

namespace Com.Evmetia.Ims.Screens.Contacts
{
    [Activity(
        Theme = "@style/Theme.EvmeTia.NoActionBar.Light",
        Label = "@string/contacts_label",
        LaunchMode = Android.Content.PM.LaunchMode.SingleTask,
        WindowSoftInputMode = SoftInput.AdjustResize)]
    public class ContactsActivity : SlidingFragmentActivity, IContactsCallbacks, IProfileCallbacks
    {
        private ContactsListFragment _contactsFragment;
        private ProfileFragment _profileFragment;

        public static void Open(Activity activity)
        {
            activity.StartActivity(typeof (ContactsActivity));
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState, Resource.Layout.contacts_activity, null);

            // This overrides at runtime the AdjustResize mode declared in the Activity attribute.
            Window.SetSoftInputMode(SoftInput.AdjustNothing);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_action_add_contacts);
            _contactsFragment = (ContactsListFragment)SupportFragmentManager.FindFragmentById(Resource.Id.fmContactsList);

            if (EvmeTiaApplication.App.IsTablet)
            {
                _profileFragment = (ProfileFragment) SupportFragmentManager.FindFragmentById(Resource.Id.profileFragment);
                // On tablets, extras from the launch intent (such as ContactIdExtra) go straight
                // to the pane so it opens that contact. Without extras the pane is not initialised
                // here.
                if (Intent.Extras != default(Bundle))
                {
                    _profileFragment.Init(Intent.Extras);                    
                }
            }
        }

        public void OpenProfile(int contactId)
        {
            if (EvmeTiaApplication.App.IsTablet)
            {
                // The capacity of 1 fits the single key, which is the same "ContactIdExtra" key
                // that ProfileActivity and HasSpecificContactToOpen use.
                var bundle = new Bundle(1);
                bundle.PutInt("ContactIdExtra", contactId);
                _profileFragment.Init(bundle);
            }
            else
            {
                ProfileActivity.OpenProfile(this, contactId);
            }            
        }

        public int GetProfileId()
        {
            // This returns -1 whenever there is no profile pane, which is the phone layout.
            return _profileFragment != default(ProfileFragment) ? _profileFragment.ProfileId : -1;
        }

        public bool HasSpecificContactToOpen()
        {
            // This is true only when the activity was started with extras that contain
            // ContactIdExtra.
            return Intent.Extras != default(Bundle) && Intent.Extras.ContainsKey("ContactIdExtra");
        }

        public void OpenProfileLoaded(int contactId)
        {
            _contactsFragment.OnProfileLoaded(contactId);
        }
    }
}
