/*
 * Hosts one of three contact screens in a single fragment container, chosen by an integer mode in
 * the launch Intent. Callers start it through the static launchers, which write ModeExtra and, for
 * the participant and group modes, a chat id. OnCreate sets the layout, and ResolveIntent then
 * reads the mode and calls the matching Open method. Each Open method adds its fragment only if no
 * fragment with the same tag exists yet, and it copies the chat id into that fragment's arguments
 * where needed.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V4.App;
using Android.Content;
using Android.Support.V7.Widget;
using System;
using Android.Views;
using Com.Evmetia.Ims.Screens.Contacts.Fragments;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.Utilities.LoggerUtils;
using Com.Evmetia.Ims.Screens.Widget;
using Com.Evmetia.Ims.Screens.Widget.MaterialDialog;

namespace Com.Evmetia.Ims.Screens.Compose
{
    [Activity(Label = "@string/participants_label", WindowSoftInputMode = SoftInput.AdjustPan, Theme = "@style/Theme.EvmeTia.Compose")]
    public class ComposeActivity : CloseableFragmentActivity
    {
        public enum Mode
        {
            FindContactRemote = 0,
            SelectParticipants = 1,
            EditGroup = 2
        }
        /// <summary>
        /// Key for the Mode value. The chat id travels under the literal key ChatIdExtra, which the
        /// launchers and the Open methods must spell alike.
        /// </summary>
        const string ModeExtra = "ModeExtra";

        FindContactRemoteFragment _findContactRemoteFragment;
        SelectParticipantsFragment _selectParticipantsFragment;
        GroupChatSettingsFragment _groupChatSettingsFragment;

        EvmeTiaLogger _logger;

        public static void FindContactRemote(Activity activity)
        {
            var intent = new Intent(activity, typeof(ComposeActivity));
            intent.PutExtra(ModeExtra, (int)Mode.FindContactRemote);
            activity.StartActivity(intent);
        }    

        /// <summary>
        /// The default of -1 is forwarded unchanged to the participants fragment, so that fragment
        /// receives -1 when no chat is given.
        /// </summary>
        public static void SelectParticipants(Activity activity, int chatId = -1)
        {
            var intent = new Intent(activity, typeof(ComposeActivity));
            intent.PutExtra(ModeExtra, (int)Mode.SelectParticipants);
            intent.PutExtra("ChatIdExtra", chatId);
            activity.StartActivity(intent);
        }

        public static void EditGroup(Activity activity, int chatId)
        {
            var intent = new Intent(activity, typeof(ComposeActivity));
            intent.PutExtra(ModeExtra, (int)Mode.EditGroup);
            intent.PutExtra("ChatIdExtra", chatId);
            activity.StartActivity(intent);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _logger = EvmetiaLoggerFactory.CreateLogger("ComposeActivity");
            _logger.D("Created");

            // The up arrow in the action bar is enabled only on phones; on tablets it is left as
            // the theme sets it.
            if (!EvmeTiaApplication.App.IsTablet)
            {
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            // The layout must be set before ResolveIntent runs, because the fragments are placed
            // into compose_activity_fragment, which this layout supplies.
            SetContentView(Resource.Layout.activity_compose);
            ResolveIntent();
        }

        private void ResolveIntent()
        {
            Bundle extras = Intent.Extras;
            // GetInt yields 0 when ModeExtra is absent, and 0 is FindContactRemote, so an Intent
            // without a mode opens that screen. A value outside 0 to 2 opens no fragment at all.
            if (extras.GetInt(ModeExtra) == (int)Mode.FindContactRemote)
            {
                OpenFindContactRemoteFragment();
            }
            else if (extras.GetInt(ModeExtra) == (int)Mode.SelectParticipants)
            {
                OpenSelectParticipantsFragment();
            }
            else if (extras.GetInt(ModeExtra) == (int)Mode.EditGroup)
            {
                OpenEditGroupFragment();
            }
        }
        
        public void OpenFindContactRemoteFragment()
        {
            // The tag is the fragment's type name. When the activity is recreated, the fragment
            // manager restores the fragment under that tag, so this check stops a fresh instance
            // from replacing the restored one.
            if (SupportFragmentManager.FindFragmentByTag(typeof(FindContactRemoteFragment).Name) == null)
            {
                _findContactRemoteFragment = FindContactRemoteFragment.Create();
                var transaction = SupportFragmentManager.BeginTransaction();
                transaction
                    .Replace(Resource.Id.compose_activity_fragment, _findContactRemoteFragment, typeof(FindContactRemoteFragment).Name)
                    .Commit();
            }
        }

        public void OpenSelectParticipantsFragment()
        {
            if (SupportFragmentManager.FindFragmentByTag(typeof(SelectParticipantsFragment).Name) == null)
            {
                _selectParticipantsFragment = SelectParticipantsFragment.Create();
                // Copies the chat id from the launch Intent into the fragment's arguments. This
                // relies on Create having set Arguments to a bundle.
                _selectParticipantsFragment.Arguments.PutInt("ChatIdExtra", Intent.Extras.GetInt("ChatIdExtra"));
                var transaction = SupportFragmentManager.BeginTransaction();
                transaction
                    .Replace(Resource.Id.compose_activity_fragment, _selectParticipantsFragment, typeof(SelectParticipantsFragment).Name)
                    .Commit();
            }
        }

        public void OpenEditGroupFragment()
        {
            if (SupportFragmentManager.FindFragmentByTag(typeof(GroupChatSettingsFragment).Name) == null)
            {
                _groupChatSettingsFragment = GroupChatSettingsFragment.Create();
                // Same pattern as the participants screen; the EditGroup launcher always supplies
                // the chat id.
                _groupChatSettingsFragment.Arguments.PutInt("ChatIdExtra", Intent.Extras.GetInt("ChatIdExtra"));
                var transaction = SupportFragmentManager.BeginTransaction();
                transaction
                    .Replace(Resource.Id.compose_activity_fragment, _groupChatSettingsFragment, typeof(GroupChatSettingsFragment).Name)
                    .Commit();
            }
        }
    }
}
