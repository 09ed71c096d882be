/*
 * Displays registration details taken from the fragment's arguments together with a freshly
 * generated PIN, and on confirmation signs the user up with them. OnCreateView looks up the views
 * first and then fills them, so the fields that the click handlers read are set before any button
 * can be pressed. Confirming shows a progress dialog and hands the sign-up work to the host
 * activity's IAuthListener. That work stores the returned credentials, encrypts the container, and
 * reports success or a converted error message back through the same listener. The edit button
 * goes back.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Utilities.FileUtilities;
using Mono.EvmeTia.Core.BL.Bean;
using System;
using Com.Evmetia.Ims.UserSettings;

namespace Com.Evmetia.Ims.Screens.Authorization.Fragments
{
    public class RegistrationEditFragment : BaseFragment, View.IOnClickListener
    {
        private TextView _usernameField;
        private TextView _emailField;
        private TextView _pinField;
        private TextView _hintField;
        /// <summary>
        /// Password from the arguments; it is held only in memory, never shown in a view, and
        /// passed straight to SignUp.
        /// </summary>
        private string _pass;
        private Button _editBtn;
        private Button _finishBtn;
        private AccountSettings _accountSettings;
        private ProgressDialog _progressDialog;

        private IAuthListener _authListener;

        public static RegistrationEditFragment NewInstance()
        {
            return new RegistrationEditFragment();
        }

        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
            // The host activity must implement IAuthListener; any other activity makes this cast
            // throw when the fragment is attached.
            _authListener = (IAuthListener)activity;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HasOptionsMenu = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var inflator = inflater;
            var view = inflator.Inflate(Resource.Layout.registration_edit, container, false);
            _accountSettings = AccountSettings.GetInstance(Activity);
            InitControls(view);
            // Must run after InitControls, because ResolveArgs writes into the fields that
            // InitControls looks up.
            ResolveArgs();

            return view;
        }

        private void InitControls(View rootView)
        {
            _usernameField = rootView.FindViewById<TextView>(Resource.Id.username_field);
            _emailField = rootView.FindViewById<TextView>(Resource.Id.email_field_registered);
            _pinField = rootView.FindViewById<TextView>(Resource.Id.confirm_pin_value_registered);
            _hintField = rootView.FindViewById<TextView>(Resource.Id.password_hint_value_registered);
            _finishBtn = rootView.FindViewById<Button>(Resource.Id.finish);
            _finishBtn.SetOnClickListener(this);
            _editBtn = rootView.FindViewById<Button>(Resource.Id.edit);
            _editBtn.SetOnClickListener(this);
        }

        private void ResolveArgs()
        {
            // Arguments must have been set by whoever created the fragment; any missing key falls
            // back to an empty string.
            _usernameField.Text = Arguments.GetString("username_extra", "");
            _emailField.Text = Arguments.GetString("email_extra", "");
            _hintField.Text = Arguments.GetString("hint_extra", "");
            _pass = Arguments.GetString("password_extra", "");

            // The PIN lives only as this field's text, and DoConfirmRegister parses it back with
            // int.Parse, so the field must hold digits only.
            _pinField.Text = string.Empty + EvmeTiaApplication.App.Core.Account.GeneratePin();
        }

        private void DoConfirmRegister()
        {
            ShowProgress();
            // The dialog is shown before the work is handed over, and this method dismisses it
            // only on failure; on success the listener's OnRegistrationFinished is left to move
            // on.
            _authListener.DoWorkAction(() =>
            {
                try
                {
                    UserInfo resp = EvmeTiaApplication.App.Core.Account.SignUp(
                            _usernameField.Text,
                            _pass,
                            int.Parse(_pinField.Text),
                            _emailField.Text,
                            _hintField.Text,
                            EvmeTiaApplication.App.DeviceInfo,
                            EvmeTiaApplication.App.CreateDatabase,
                            FileUtils.GetContainerInfo(_emailField.Text));

                    // Credentials are saved before the container is encrypted, so if encryption
                    // throws they are already stored when the error path runs.
                    StoreUserCredentials(resp);

                    EvmeTiaApplication.App.Core.Account.EncryptContainerAndWriteByConfig(
                            EvmeTiaApplication.App.GetDeviceId(), FileUtils.GetContainerConfigInfo(), resp.Container);

                    _authListener.OnRegistrationFinished();
                }
                catch (Exception e)
                {
                    // Any exception from sign-up, storage or encryption ends up here and is turned
                    // into a user-facing message by ErrorMessageConverter.
                    Console.WriteLine("Failed signUp : " + e.Message);

                    UIUtils.DismissProgressDialog(_progressDialog);
                    _authListener.OnRegistrationError(ErrorMessageConverter.GetMessage(e, EvmeTiaApplication.App));
                }
            });
        }

        private void ShowProgress()
        {
            // Created on first use and reused on later confirm attempts, so repeated taps don't
            // stack dialogs.
            if (_progressDialog == null)
            {
                _progressDialog = UIUtils.CreateSimpleProgressDialog(Activity);
            }
            UIUtils.ShowProgressDialog(_progressDialog);
        }
        
        private void StoreUserCredentials(UserInfo resp)
        {
            _accountSettings.StoreUserCredentials(resp);
            // Name and email come from the server response's profile, not from the text fields.
            _accountSettings.StoreUserContainerInfo(resp.Profile.Name, resp.Profile.Email);
        }
        
        private void DoEditRegister()
        {
            // Editing is delegated to the activity's back handling, which leaves this screen.
            Activity.OnBackPressed();
        }

        void View.IOnClickListener.OnClick(View v)
        {
            // Clicks from views other than finish and edit are ignored.
            switch (v.Id)
            {
                case Resource.Id.finish:
                    DoConfirmRegister();
                    break;
                case Resource.Id.edit:
                    DoEditRegister();
                    break;
            }
        }
    }
}
