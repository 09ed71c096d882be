/*
 * Presents a translucent status picker with an online row and a do-not-disturb row, each holding a
 * checkbox tagged with its ShowTypes value. OnCreate ticks the box that matches the stored account
 * status. Tapping an unticked row makes it the only ticked box and sends the new status, while
 * tapping the already ticked row closes the screen.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Managers;
using LordaNix.Communication;

namespace Com.Evmetia.Ims.Screens.SlideMenu
{
    [Activity(Theme = "@android:style/Theme.Translucent.NoTitleBar")]
    public class SlidingStatusesActivity : Activity, View.IOnClickListener
    {
        private FrameLayout _onlineContent;
        private FrameLayout _dndContent;

        private CheckBox _onlineCheckbox;
        private CheckBox _dndCheckbox;

        public static void Open(Activity activity)
        {
            activity.StartActivity(typeof(SlidingStatusesActivity));
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.slide_menu_set_status);

            // Removes the root view's padding so the layout fills the window.
            FindViewById(Android.Resource.Id.Content).RootView.SetPadding(0, 0, 0, 0);
            _onlineContent = FindViewById<FrameLayout>(Resource.Id.status_online_row);
            _onlineContent.SetOnClickListener(this);
            _dndContent = FindViewById<FrameLayout>(Resource.Id.status_dnd_row);
            _dndContent.SetOnClickListener(this);

            _onlineCheckbox = (CheckBox) _onlineContent.FindViewById(Resource.Id.checkbox);
            // The tag carries the status value that OnClick reads back and sends.
            _onlineCheckbox.Tag = (int) ShowTypes.Online;
            _dndCheckbox = (CheckBox)_dndContent.FindViewById(Resource.Id.checkbox);
            _dndCheckbox.Tag = (int) ShowTypes.DND;

            SetStatus();
        }

        private void SetStatus()
        {
            // Any status other than DND is shown as online.
            var userStatus = EvmeTiaApplication.App.AccountSettings.UserStatus;
            if (userStatus == ShowTypes.DND)
            {
                _dndCheckbox.Checked = true;
            }
            else
            {
                _onlineCheckbox.Checked = true;
            }
        }

        private void ResetCheckBoxes()
        {
            _onlineCheckbox.Checked = false;
            _dndCheckbox.Checked = false;
        }

        private void SetStatus(int status)
        {
            // The update is posted to HandlerPool's Transport handler instead of running inside
            // the click callback.
            HandlerPool.Instance.GetHandler(HandlerPool.Type.Transport).Post(() => { EvmeTiaApplication.App.EvmeTiaServiceDiscoveryAsync.SetEnvPacket(true, false, status); });
        }

        public void OnClick(View v)
        {
            // v is the clicked row, so this finds that row's own checkbox.
            var checkBox = (CheckBox) v.FindViewById(Resource.Id.checkbox);
            if (!checkBox.Checked)
            {
                ResetCheckBoxes();
                checkBox.Checked = true;
                SetStatus((int) checkBox.Tag);
            }
            else
            {
                Finish();
            }
        }
    }
}
