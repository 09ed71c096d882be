/*
 * Collects a username, email, password, password confirmation and hint for a new account. The
 * email and password are checked live as their text changes: each check updates its own flag and a
 * label icon, and the register button is enabled only while both flags are true. Registering then
 * requires a username and hands all five values, as a Bundle under the public *Extra keys, to the
 * host's OnRegistrationEdit. The show-password button reveals the password and schedules it to be
 * masked again 10 seconds later on _uiHandler.
 */
#region

using System;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.Screens.Widget.MaterialDialog;
using Com.Evmetia.Ims.UserSettings;

#endregion

namespace Com.Evmetia.Ims.Screens.Authorization.Fragments
{
	public class RegistrationFragment : BaseFragment, View.IOnClickListener
	{
		#region Constants
		public const string UsernameExtra = "username_extra";
		public const string EmailExtra = "email_extra";
		public const string PasswordExtra = "password_extra";
		public const string HintExtra = "hint_extra";

	    /// <summary>
	    /// Time in milliseconds that the password stays readable after each tap of the show button.
	    /// </summary>
	    private const int VisiblePasswordInterval = 10000; //10 sec
		#endregion

		#region Views
		private EditText _usernameField;
		private EditText _passwordField;
		private View _showPasswordBtn;
		private TextView _confirmPasswordLabel;
		private EditText _confirmPasswordField;
		private TextView _emailLabel;
		private EditText _emailField;
		private EditText _hintField;
		private Button _registerBtn;
		#endregion

		#region Private fields
		private AccountSettings _accountSettings;
		private string _errorMessage;
		private IAuthListener _authListener;
	    private Drawable _validIcon;
	    private Drawable _invalidIcon;
	    /// <summary>
	    /// Each validator updates its own flag and recomputes the button state from both flags, so
	    /// the order in which fields are edited does not matter.
	    /// </summary>
	    private bool isValidEmail;
        private bool isValidPassword;
	    private Action _showPasswordAction;
		#endregion

        public static RegistrationFragment NewInstance()
        {
            return new RegistrationFragment();
        }

        public override void OnAttach(Android.App.Activity activity)
        {
            base.OnAttach(activity);
            _authListener = (IAuthListener)activity;
        }

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			HasOptionsMenu = true;

		    _validIcon = Resources.GetDrawable(Resource.Drawable.butn_ok_enabled_sign);
		    _invalidIcon = Resources.GetDrawable(Resource.Drawable.fail_ok_enabled_sign);
            // A single stored delegate instance lets RemoveCallbacks cancel the same pending
            // action that PostDelayed queued.
            _showPasswordAction = HidePassword;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View rootView = inflater.Inflate(Resource.Layout.Authorization_Registration, container, false);
			_accountSettings = AccountSettings.GetInstance(Activity);
            
			InitControls(rootView);

			return rootView;
		}

	    public override void OnDestroyView()
	    {
	        // Cancels any pending hide, which would otherwise touch the password field after its
	        // view is gone.
	        _uiHandler.RemoveCallbacks(_showPasswordAction);
            base.OnDestroyView();
	    }

	    private void InitControls(View rootView)
		{
			_usernameField = rootView.FindViewById<EditText>(Resource.Id.username_field);

			_passwordField = rootView.FindViewById<EditText>(Resource.Id.password_field);
			_showPasswordBtn = rootView.FindViewById<View>(Resource.Id.show_password_btn);
            _showPasswordBtn.SetOnClickListener(this);
		    _passwordField.AfterTextChanged += (sender, e) =>
		    {
                // Typing in the password field updates the button visibility and re-checks the
                // password against its confirmation; the confirmation field only triggers the
                // check.
                UpdateShowPasswordBtnVisibility();
                ValidatePassword();
		    };
		    _confirmPasswordLabel = rootView.FindViewById<TextView>(Resource.Id.password_confirm_label);
		    _confirmPasswordField = rootView.FindViewById<EditText>(Resource.Id.confirm_password_field);
		    _confirmPasswordField.AfterTextChanged += (sender, e) =>
		    {
		        ValidatePassword();
		    };

            _emailLabel = rootView.FindViewById<TextView>(Resource.Id.email_label);
			_emailField = rootView.FindViewById<EditText>(Resource.Id.email_field);
            _emailField.AfterTextChanged += (sender, e) =>
            {
                ValidateEmail();
            };
            _hintField = rootView.FindViewById<EditText>(Resource.Id.hint_field);

		    _registerBtn = rootView.FindViewById<Button>(Resource.Id.register_btn);
            _registerBtn.SetOnClickListener(this);

		    // These initial calls set the button state and icons before any typing. With empty
		    // fields the register button starts disabled.
		    UpdateShowPasswordBtnVisibility();
		    ValidateEmail();
            ValidatePassword();
		}

	    private void UpdateShowPasswordBtnVisibility()
	    {
	        _showPasswordBtn.Visibility = _passwordField.Text.Length > 0 
                ? ViewStates.Visible 
                : ViewStates.Gone;
	    }

	    private void ShowPassword()
	    {
            _passwordField.TransformationMethod = HideReturnsTransformationMethod.Instance;
            // Keeps the cursor after the last character; for an 8-character password it is placed
            // at index 8.
            _passwordField.SetSelection(_passwordField.Text.Length);
	    }

        private void HidePassword()
        {
            _passwordField.TransformationMethod = PasswordTransformationMethod.Instance;
            _passwordField.SetSelection(_passwordField.Text.Length);
        } 

        private void ValidateEmail()
        {
            isValidEmail = EvmeTiaApplication.App.Core.Account.ValidateEmail(_emailField.Text);
            _registerBtn.Enabled = isValidEmail && isValidPassword;
            _emailLabel.SetCompoundDrawablesWithIntrinsicBounds(null, null, isValidEmail ? _validIcon : _invalidIcon, null);
        }

        private void ValidatePassword()
        {
            var message = Screens.Util.UserDataUtils.CheckPassword(Activity, _passwordField.Text);
            // The password is valid only when CheckPassword reports no message and the
            // confirmation matches exactly, including case; "Abc12345" against "abc12345" fails.
            isValidPassword = string.IsNullOrEmpty(message) && _passwordField.Text.Equals(_confirmPasswordField.Text);
            _registerBtn.Enabled = isValidEmail && isValidPassword;

            _confirmPasswordLabel.SetCompoundDrawablesWithIntrinsicBounds(null, null, isValidPassword ? _validIcon : _invalidIcon, null);
        }

		void DoRegister()
		{
			// Only the username is checked here, because the email and password already gate the
			// button.
			if(CheckFields())
			{
				EvmeTiaApplication.App.HideKeyboard(Activity.Window.CurrentFocus);

                var arguments = new Bundle();
                arguments.PutString(UsernameExtra, _usernameField.Text);
				arguments.PutString(EmailExtra, _emailField.Text);
				arguments.PutString(PasswordExtra, _passwordField.Text);
				arguments.PutString(HintExtra, _hintField.Text);
                _authListener.OnRegistrationEdit(arguments);
            }
			else
			{
				new MaterialCompatBuilder(Activity)
					.SetTitle(GetString(Resource.String.something_wrong))
					.SetMessage(_errorMessage)
					.SetPositiveButton(GetString(Resource.String.dialog_ok), (dialog, which) =>
					{
						dialog.Dismiss();
					})
					.Create().Show();
			}
		}

	    private bool CheckFields()
		{
			if(string.IsNullOrEmpty(_usernameField.Text))
			{
				// The message is shown by DoRegister's dialog.
				_errorMessage = GetString(Resource.String.enable_enter_username);
				return false;
			}

			return true;
		}

		void View.IOnClickListener.OnClick(View v)
		{
		    switch (v.Id)
		    {
		        case Resource.Id.register_btn:
		            DoRegister();
		            break;
		        case Resource.Id.show_password_btn:
                    // Each tap restarts the 10-second timer: taps at 0 s and 6 s mask the password
                    // at 16 s.
                    _uiHandler.RemoveCallbacks(_showPasswordAction);
		            _uiHandler.PostDelayed(_showPasswordAction, VisiblePasswordInterval);
		            ShowPassword();
		            break;
            }
		}
	}
}
