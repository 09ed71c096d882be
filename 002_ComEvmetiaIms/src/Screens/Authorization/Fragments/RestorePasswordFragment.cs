/*
 * A password recovery screen with two forms shown together. One form takes an email and a numeric
 * PIN and fetches a password hint. The other takes an email and asks the account service to send
 * the PIN to it. Each button checks its input in place, shows the progress dialog and passes a
 * work method to the host's DoWorkAction. That method posts its result to the UI handler, which
 * dismisses the dialog, removes the block view and shows a message. The host activity must
 * implement IAuthListener.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Android.Content;
using Com.Evmetia.Ims.Screens.Widget.MaterialDialog;
using Com.Evmetia.Ims.Screens.Widget.SoftInput;
using Com.Evmetia.Ims.Managers;
using Android.App;
using System;
using Android.Telephony;
using Android.Support.V4.App;
using Android.Content.PM;

namespace Com.Evmetia.Ims.Screens.Authorization.Fragments {
	public class RestorePasswordFragment : BaseFragment, View.IOnClickListener {
		/// <summary>
		/// Argument key whose string value prefills both email fields.
		/// </summary>
		public const String LoginExtra		= "login_extra";
		
		EditText _emailField;
		EditText _pinCodeField;
		Button _showBtn;
		EditText _pinEmailField;
		Button _sendBtn;
		
		SoftInputController _keyboardController;
		/// <summary>
		/// The host activity, cast in OnAttach; it runs the work methods and receives the hint.
		/// </summary>
		IAuthListener _authListener;
		/// <summary>
		/// Created once in OnCreate and reused by both requests; OnDestroyView dismisses it so it
		/// does not outlive the view.
		/// </summary>
		ProgressDialog _dialog;
		
		public static RestorePasswordFragment NewInstance() {
			var fragment = new RestorePasswordFragment();
			
			return fragment;
		}
		
		public override void OnAttach(Android.App.Activity activity) {
			base.OnAttach(activity);
			// A direct cast, so attaching to an activity that does not implement IAuthListener
			// throws InvalidCastException.
			_authListener = (IAuthListener) activity;
		}
		
		public override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
			HasOptionsMenu = true;
			
			_keyboardController = new SoftInputController(Activity);
			_dialog = new ProgressDialog(Activity);
			_dialog.SetMessage(GetString(Resource.String.common_loading));
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			var view = inflater.Inflate(Resource.Layout.pass_restore_form, container, false);
			
			InitControls(view);
			
			return view;
		}
		
		public override void OnDestroyView() {
			DismissProgressDialog();
			
			base.OnDestroyView();
		}

		private void InitControls(View rootView)
		{
			_emailField = rootView.FindViewById<EditText>(Resource.Id.resumeEmailField);
			String login = Arguments.GetString(LoginExtra);
			_emailField.Text = login;
			PrepareHeader(rootView.FindViewById(Resource.Id.common_header), GetString(Resource.String.auth_step1_title));

			_pinCodeField = rootView.FindViewById<EditText>(Resource.Id.resumePinField);
			_showBtn = rootView.FindViewById<Button>(Resource.Id.btnResume);
			_showBtn.SetOnClickListener(this);

			_pinEmailField = rootView.FindViewById<EditText>(Resource.Id.etEmail);
			_sendBtn = rootView.FindViewById<Button>(Resource.Id.btnContinue);
			_sendBtn.SetOnClickListener(this);
			View step2View = rootView.FindViewById(Resource.Id.resumeStep2Form);
			View step2Header = rootView.FindViewById(Resource.Id.resumeStep2Header);
			PrepareHeader(step2Header, GetString(Resource.String.auth_step2_title));

			// Both steps are made visible at once, so the hint form and the PIN-by-email form
			// always appear together.
			step2Header.Visibility = ViewStates.Visible;
			step2View.Visibility = ViewStates.Visible;
			_pinEmailField.Visibility = ViewStates.Visible;
			_sendBtn.Visibility = ViewStates.Visible;
			_pinEmailField.Text = login;
		}
		
		private void PrepareHeader(View header, String label) {
			// Invisible rather than Gone, so the hidden controls still take their space in the
			// header.
			header.FindViewById(Resource.Id.common_back).Visibility = ViewStates.Invisible;
			header.FindViewById(Resource.Id.common_server).Visibility = ViewStates.Invisible;
			
			TextView headerTitle = (TextView)header.FindViewById(Resource.Id.common_header_title);
			headerTitle.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
			// The cast requires the title's parent to be a LinearLayout, otherwise it throws.
			var layoutParams = (LinearLayout.LayoutParams)headerTitle.LayoutParameters;
			layoutParams.Gravity = GravityFlags.Left;
			layoutParams.LeftMargin = 0;
			layoutParams.RightMargin = 0;
			headerTitle.Text = label;
			headerTitle.SetTextColor(Resources.GetColor(Resource.Color.header_tex_color));
		}

		private void DismissProgressDialog() {
			// The guard lets OnDestroyView call this even when no request was started.
			if(_dialog != null && _dialog.IsShowing) {
				_dialog.Dismiss();
			}
		}
		
		private void DoShow() {
			_keyboardController.HideSoftInput(_emailField);
			String email = _emailField.Text;
			String pin = _pinCodeField.Text;
			// Email is checked before PIN, so with both empty only the email prompt appears.
			if(String.IsNullOrEmpty(email)) {
				new MaterialCompatBuilder(Activity)
					.SetMessage(GetString(Resource.String.pass_restore_input_email))
					.SetPositiveButton(GetString(Resource.String.ok),(dialog,which) => {
						dialog.Dismiss();
					})
					.Create().Show();
				return;
			}
			if(String.IsNullOrEmpty(pin)) {
				new MaterialCompatBuilder(Activity)
					.SetMessage(GetString(Resource.String.pass_restore_input_pin))
					.SetPositiveButton(GetString(Resource.String.ok),(dialog,which) => {
						dialog.Dismiss();
					})
					.Create().Show();
				return;
			}
			
			_dialog.Show();
			// GetAndShowHint always posts its outcome to the UI handler, which dismisses this
			// dialog.
			_authListener.DoWorkAction(GetAndShowHint);
		}
		
		private void GetAndShowHint() {
			// An empty hint after the call marks failure, because a successful but empty answer is
			// replaced with the pass_hint_empty text below.
			String passwordHint = "";
			String error = "";
			try {
				// Int32.Parse throws for text such as "12a" or a value past Int32.MaxValue; the
				// catch turns that into the error message shown to the user.
				passwordHint = EvmeTiaApplication.App.Core.Account.GetHint(_emailField.Text, Int32.Parse(_pinCodeField.Text));
				if(String.IsNullOrEmpty(passwordHint)) {
					passwordHint = GetString(Resource.String.pass_hint_empty);
				}
			} catch(Exception ex) {
				error = ex.Message;
				System.Console.WriteLine(error + ": " + ex.StackTrace);
			} finally {
				// Posted from finally, so the dialog and block view are cleared whether the call
				// returned or threw.
				HandlerPool.Instance.GetHandler(HandlerPool.Type.UI).Post(()=> {
					DismissProgressDialog();
					_authListener.RemoveBlockView();
					if(String.IsNullOrEmpty(passwordHint)) {
						// Activity is null once the fragment is detached, and the message dialog
						// needs it, so nothing is shown then.
						if(Activity == null) {
							return;
						}
						new MaterialCompatBuilder(Activity)
							.SetMessage(error)
							.SetPositiveButton(GetString(Resource.String.ok),(dialog,which) => {
								dialog.Dismiss();
							})
							.Create().Show();
						return;
					}
					_authListener.OnShowHint(passwordHint);
					// Leaves this screen once the hint has been handed to the listener, unless the
					// user has left it already.
					if(Activity != null) {
						Activity.OnBackPressed();
					}
					return;
				});
			}
		}
		
		private void DoSend() {
			_keyboardController.HideSoftInput(_pinEmailField);
			String email = _pinEmailField.Text;
			if(String.IsNullOrEmpty(email)) {
				new MaterialCompatBuilder(Activity)
					.SetMessage(GetString(Resource.String.pass_restore_input_email))
					.SetPositiveButton(GetString(Resource.String.ok),(dialog,which) => {
						dialog.Dismiss();
					})
					.Create().Show();
				return;
			}

			_dialog.Show();
			_authListener.DoWorkAction(EmailPin);
		}
		
		private void EmailPin() {
			// Stays false when SendPinOnEmail throws, so an exception shows the same error message
			// as a false result.
			bool res = false;
			try {
				res = EvmeTiaApplication.App.Core.Account.SendPinOnEmail(_pinEmailField.Text);
			} catch(Exception) {
				Console.WriteLine("EmailPin error");
			}
			HandlerPool.Instance.GetHandler(HandlerPool.Type.UI).Post(()=> {
				DismissProgressDialog();
				_authListener.RemoveBlockView();
				// The dialog and block view are cleared before this check, so they are cleared
				// even after detaching.
				if(Activity == null) {
					return;
				}
				if(res) {
					new MaterialCompatBuilder(Activity)
					.SetMessage(GetString(Resource.String.pass_restore_success))
					.SetPositiveButton(GetString(Resource.String.ok),(dialog,which) => {
						dialog.Dismiss();
						// Only the success message leaves the screen when it is closed.
						Activity.OnBackPressed();
					})
					.Create().Show();
				} else {
					new MaterialCompatBuilder(Activity)
					.SetMessage(GetString(Resource.String.pass_restore_error))
					.SetPositiveButton(GetString(Resource.String.ok),(dialog,which) => {
						dialog.Dismiss();
					})
					.Create().Show();
				}
			});
			
		}
		
		void View.IOnClickListener.OnClick(View v) {
			// Only the two form buttons are handled; clicks from any other view are ignored.
			switch(v.Id) {
				case Resource.Id.btnResume:
					DoShow();
					break;
				case Resource.Id.btnContinue:
					DoSend();
					break;
			}
		}
	}
}
