/*
 * Builds the editable page for the user's own profile, with name, email, phone and id rows taken
 * from one layout. Init fills the rows from saved instance state first, then from pending edits,
 * then from the contact. An empty name or phone row displays the default-name string, and every
 * later read compares against that string to treat the row as empty. Clicking the name opens an
 * edit dialog, and clicking the phone passes its number to the verification callback. Apply writes
 * the values to account settings on the database handler, then notifies and calls back on the UI
 * handler. OnClosed drops pending edits.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Actions;
using Com.Evmetia.Ims.Screens.Util;
using Android.OS;
using Com.Evmetia.Ims.Screens.Widget.MaterialDialog;
using Android.Text;

namespace Com.Evmetia.Ims.Screens.Profile
{
	class MyProfileSettings : Java.Lang.Object, IProfileSettings, View.IOnClickListener
	{
		/// <summary>
		/// Keys under which the edited name and phone are kept in the saved instance state bundle.
		/// </summary>
		private const string NameExtra = "NameExtra";
		private const string PhoneExtra = "PhoneExtra";

		private Context _context;
		private View _content;
		private string _title;
		/// <summary>
		/// Loaded from the same resource as the placeholder that UpdateTextColor writes, which is
		/// why comparing against it detects an empty field.
		/// </summary>
		private string _defaultName;

		private TextView _nameView;
		private TextView _emailView;
		private TextView _phoneView;
		private TextView _evmeTiaView;
		private ImageView _phoneStatus;

		private Mono.EvmeTia.Core.BL.Models.Contact _contact;
		/// <summary>
		/// Pending edits that outlive a re-Init while the page is open; null means the contact's
		/// own value is used.
		/// </summary>
		private string _changedName;
		private string _changedPhone;
		private Android.App.AlertDialog _dialog;

		private Action<string> _phoneVerificationCallback;

		public MyProfileSettings(Context context, ViewGroup parent, Action<string> phoneVerificationCallback)
		{
			_context = context;
			_title = _context.GetString(Resource.String.profile_my_profile_title);
			_defaultName = _context.GetString(Resource.String.my_profile_default_name);

			_content = LayoutInflater.From(context).Inflate(Resource.Layout.my_profile_settings, parent, false);
			// Each row reuses the same two child ids, so the label and value views are looked up
			// inside that row's parent.
			var nameParent = _content.FindViewById(Resource.Id.layoutName);
			nameParent.FindViewById<TextView>(Resource.Id.adb_setting_name).Text = _context.GetString(Resource.String.profile_setting_name);
			_nameView = nameParent.FindViewById<TextView>(Resource.Id.adb_setting_value);
			_nameView.SetOnClickListener(this);

			var emailParent = _content.FindViewById(Resource.Id.layoutEmail);
			emailParent.FindViewById<TextView>(Resource.Id.adb_setting_name).Text = _context.GetString(Resource.String.profile_setting_email);
			_emailView = emailParent.FindViewById<TextView>(Resource.Id.adb_setting_value);

			var phoneParent = _content.FindViewById(Resource.Id.layoutPhone);
			phoneParent.FindViewById<TextView>(Resource.Id.adb_setting_name).Text = _context.GetString(Resource.String.profile_setting_phone);
			_phoneView = phoneParent.FindViewById<TextView>(Resource.Id.adb_setting_value);
			_phoneView.SetOnClickListener(this);
			_phoneStatus = _content.FindViewById<ImageView>(Resource.Id.phoneStatus);

			var evmeTiaParent = _content.FindViewById(Resource.Id.layoutId);
			evmeTiaParent.FindViewById<TextView>(Resource.Id.adb_setting_name).Text = _context.GetString(Resource.String.profile_setting_evmetia);
			_evmeTiaView = evmeTiaParent.FindViewById<TextView>(Resource.Id.adb_setting_value);

			_phoneVerificationCallback = phoneVerificationCallback;
		}

		public void Init(Mono.EvmeTia.Core.BL.Models.Contact contact, Bundle savedInstanceState)
		{
			_contact = contact;

			// A saved value wins over a pending edit, and a pending edit wins over the contact's
			// own name.
			if (savedInstanceState != null && savedInstanceState.ContainsKey(NameExtra))
			{
				_changedName = savedInstanceState.GetString(NameExtra);
				_nameView.Text = _changedName;
			}
			else
			{
				_nameView.Text = _changedName == null ? _contact.Name : _changedName;
			}
			UpdateTextColor(_nameView);

			_emailView.Text = _contact.Email;
			// A saved phone may be the empty string, which OnSaveInstanceState writes for the
			// placeholder, so restoring it shows the placeholder again.
			if (savedInstanceState != null && savedInstanceState.ContainsKey(PhoneExtra))
			{
				_changedPhone = savedInstanceState.GetString(PhoneExtra);
				_phoneView.Text = _changedPhone;
			}
			else
			{
				_phoneView.Text = _changedPhone == null ? _contact.Phone : _changedPhone;
			}
			// The status icon is chosen before UpdateTextColor runs, so an empty phone clears the
			// icon instead of being judged by the placeholder text.
			UpdatePhoneStatus(_phoneView.Text);
			UpdateTextColor(_phoneView);

			_evmeTiaView.Text = UserDataUtils.FormatUserId(_contact.UserId);
		}

		public void OnSaveInstanceState(Bundle outState)
		{
			// The name is saved only when it is not the placeholder; when the key is absent, Init
			// falls back to the pending edit or the contact's name.
			if (!_defaultName.Equals(_nameView.Text))
				outState.PutString(NameExtra, _nameView.Text);

			if (!_defaultName.Equals(_phoneView.Text))
				outState.PutString(PhoneExtra, _phoneView.Text);
			else
				outState.PutString(PhoneExtra, "");
		}

		public void OnClick(View v)
		{
			if (v == _phoneView)
			{
				// The placeholder is passed on as an empty number.
				_phoneVerificationCallback(!_defaultName.Equals(_phoneView.Text) ? _phoneView.Text : "");
			}
			else if (v == _nameView)
			{
				this.ShowDialog(_nameView, _context.GetString(Resource.String.profile_setting_name),
					InputTypes.TextVariationPersonName, text =>
					{
						// An empty entry is ignored, so the dialog cannot clear a name.
						if (!string.IsNullOrEmpty(text))
						{
							_changedName = text;
							_nameView.Text = _changedName;
							this.UpdateTextColor(_nameView);
						}
					});
			}
			else if (v == _phoneStatus)
			{
				_phoneVerificationCallback(_phoneView.Text);
			}
		}

		/// <summary>
		/// Shows the confirmed icon only when the account is confirmed and the shown number equals
		/// the contact's stored number. Editing the number to anything else shows the unconfirmed
		/// icon, and an empty number shows no icon.
		/// </summary>
		private void UpdatePhoneStatus(string phone)
		{
			if (!string.IsNullOrEmpty(phone))
			{
				var confirmed = EvmeTiaApplication.App.AccountSettings.PhoneConfirmed && phone.Equals(_contact.Phone);

				_phoneStatus.SetImageDrawable(
					_context.Resources.GetDrawable(confirmed ? Resource.Drawable.profile_confirmed : Resource.Drawable.profile_notconfirmed));
			}
			else
				_phoneStatus.SetImageDrawable(null);
		}

		/// <summary>
		/// An empty value is replaced by the placeholder in grey; any other value is shown in
		/// black.
		/// </summary>
		private void UpdateTextColor(TextView textView)
		{
			if (string.IsNullOrEmpty(textView.Text))
			{
				textView.SetTextColor(_context.Resources.GetColor(Resource.Color.light_black_text));
				textView.Text = _context.GetString(Resource.String.my_profile_default_name);
			}
			else
			{
				textView.SetTextColor(_context.Resources.GetColor(Resource.Color.black));
			}
		}

		/// <summary>
		/// Opens a single-field text dialog with 10 dip padding, prefilled with the current value
		/// unless that value is the placeholder, and with the cursor at the end. OK hides the
		/// keyboard, dismisses the dialog and hands the entered text to the callback.
		/// </summary>
		private void ShowDialog(TextView textField, string title, InputTypes inputType, Action<string> callback)
		{
			var margin = Com.Evmetia.Ims.Utilities.ImageUtils.GetPixelsFromDips(10.0f);

			MaterialCompatBuilder builder = new MaterialCompatBuilder(_context);
			EditText input = new EditText(_context);
			input.SetPadding(margin, margin, margin, margin);
			input.SetTextColor(Android.Graphics.Color.Black);
			input.SetBackgroundColor(Android.Graphics.Color.Transparent);

			builder.SetTitle(title);
			if (!_defaultName.Equals(textField.Text))
				input.Text = textField.Text;
			input.SetSelection(input.Text.Length);
			input.InputType = inputType;

			builder.SetView(input);
			builder.SetPositiveButton(Resource.String.dialog_button_ok,
				(s, e) =>
				{
					EvmeTiaApplication.App.HideKeyboard(input);
					if (_dialog != null) _dialog.Dismiss();
					if (callback != null)
						callback(input.Text);
				});


			_dialog = builder.Create();
			_dialog.Show();
			input.SetSelection(input.Length());
			input.RequestFocusFromTouch();
			// Posting defers showing the keyboard until after the dialog has been shown and the
			// field has taken focus.
			input.Post(() => EvmeTiaApplication.App.ShowKeyboard(input));
		}

		#region interface impl

		public View Contet
		{
			get { return _content; }
		}

		public string Title
		{
			get { return _title; }
		}

		/// <summary>
		/// The writes run on the database handler. The menu broadcast and the callback run
		/// afterwards on the UI handler, and with a null callback no broadcast is sent.
		/// </summary>
		public void Apply(Action callback)
		{
			Com.Evmetia.Ims.Managers.HandlerPool.Instance.GetHandler(Com.Evmetia.Ims.Managers.HandlerPool.Type.Db).Post(() =>
			{
				var model = EvmeTiaApplication.App.AccountSettings;

				// The placeholder is written as an empty name.
				model.UserName = !_defaultName.Equals(_nameView.Text) ? _nameView.Text : "";
				var phone = !_defaultName.Equals(_phoneView.Text) ? _phoneView.Text : "";
				// Confirmation is cleared whenever the stored phone differs from the text shown in
				// the row.
				if (!model.Phone.Equals(_phoneView.Text))
				{
					EvmeTiaApplication.App.AccountSettings.PhoneConfirmed = false;
				}
				model.Phone = phone;
				EvmeTiaApplication.App.Core.Account.UpdateProfile(model.UserName, model.Email, model.Phone, null);

				if (callback != null)
				{
					Com.Evmetia.Ims.Managers.HandlerPool.Instance.GetHandler(Com.Evmetia.Ims.Managers.HandlerPool.Type.UI).Post(() =>
					{
						_context.SendBroadcast(new Intent(EvmeTiaActions.ActionMenuContentChanged));
						callback();
					});
				}
			});
		}

		public void OnClosed()
		{
			_changedName = null;
			_changedPhone = null;
		}

		#endregion
	}
}
