/*
 * Runs the first-launch flow as three ViewFlipper pages: profile sharing with phone verification,
 * contact sync, and a final page that opens the chats screen. In edit mode it only re-verifies the
 * phone and returns Ok. Country codes load on the Db handler and fill an autocomplete whose Tag
 * holds the chosen CountryItem. Sending a number updates the profile on the Transport handler, and
 * SmsResultEvent results then drive the flow: SmsSent starts a timeout and registers the SMS
 * receiver, a received or typed code is sent back, and PhoneConfirmed advances.
 * isReceiverRegistered is shared by every path that unregisters the receiver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Actions;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.Screens.Chats;
using Com.Evmetia.Ims.SyncAdapter.Contact;
using Com.Evmetia.Ims.Utilities;
using Mono.EvmeTia.Core.BL.Bean;
using Mono.EvmeTia.Core.BL.Events;
using Object = Java.Lang.Object;
using String = System.String;
using Com.Evmetia.Ims.Utilities.LoggerUtils;

namespace Com.Evmetia.Ims.Screens.Authorization {
    [Activity(Label = "@string/first_launch_activity_name", ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter(new[] {EvmeTiaActions.ActionFirstLaunch}, Categories = new[] {"android.intent.category.DEFAULT"})]
    public class FirstLaunchActivity : CloseableFragmentActivity, View.IOnClickListener, ISmsVerificationCallback,
        CompoundButton.IOnCheckedChangeListener {

        // Intent extra keys written by Open and OpenForEdit and read in OnCreate and InitControls.
        const string OpenForEditExtra = "open_for_edit_extra";
        const string PhoneExtra = "phone_extra";
      
        private bool _sharePersonalInfo = true;
        private bool _syncContacts = true;
        private ViewFlipper _viewFlipper;
        private View _profileView;
        private View _smsView;
        private View _actionvationCodeTimeoutLabel;
        private EditText _actionvationCodeEditText;
        private Button _actionvationCodeButton;
        private Button _profileScreenNextStepBtn;
        private Button _contactsScreenNextStepBtn;
        private Button _navigationScreenNextStepBtn;
        private Button _phoneVerificationScreenSendBtn;
        private Button _phoneVerificationScreenSkipBtn;
        private SwitchCompat _profileScreenCheckBox;
        private SwitchCompat _syncScreenCheckBox;
        private ProgressBar _phoneProgress;
        private ImageView _phoneIcon;
        private CodeAutoCompleteTextView _phoneCode;
        private EditText _phoneField;
        // Set when a number is sent, before the receiver is actually registered on SmsSent;
        // cleared by UnregisterReceiverIfNeeded.
        private bool isReceiverRegistered;
        private string _phoneNumber;
        private bool _openForEdit;

        // Built once in OnCreate, then registered and unregistered repeatedly as verification
        // attempts start and end.
        private SmsReceiver _smsVerificationReceiver;
        private Action<string> _smsReceived;
        private Handler _uiHandler;
        private EvmeTiaLogger _logger;
        private List<CountryItem> _countryItems;
        private Mono.EvmeTia.Core.BL.Bean.Profile _myProfile;

        // Wraps _smsReceived so handlers can be attached before the receiver is built from that
        // delegate.
        public event Action<string> SmsReceived {
            add { _smsReceived += value; }
            remove { _smsReceived -= value; }
        }

        // Starts the normal onboarding; with edit mode off, a confirmed phone moves on to the
        // contacts page instead of finishing.
        public static void Open(Activity activity) {
            var intent = new Intent(activity, typeof(FirstLaunchActivity));
            intent.PutExtra(OpenForEditExtra, false);
            activity.StartActivity(intent);
        }

        // Starts only the phone-verification step for a result, prefilled with phone; a confirmed
        // phone ends the activity with Result.Ok via HandlePhoneConfirmed.
        public static void OpenForEdit(Android.Support.V4.App.Fragment fragment, string phone, int requestCode) {
            var intent = new Intent(fragment.Activity, typeof (FirstLaunchActivity));
            intent.PutExtra(OpenForEditExtra, true);
            intent.PutExtra(PhoneExtra, phone);
            fragment.StartActivityForResult(intent, requestCode);
        }


        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            _logger = EvmetiaLoggerFactory.CreateLogger("FirstLaunchActivity");
            // The edit-mode extra defaults to false when the activity is started without extras.
            _openForEdit = Intent.GetBooleanExtra(OpenForEditExtra, false);
            SetContentView(Resource.Layout.window_first_container);
            _uiHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.UI);
            // The first-launch flag is cleared as soon as the screen is created, not when the flow
            // completes.
            EvmeTiaApplication.App.AccountSettings.FirstLaunch = false;
            EvmeTiaApplication.App.Core.Subscribe<SmsResultEvent, SmsResultEventArgs>(HandleSmsResult);
            SmsReceived += OnSmsReceived;
            // Delegates are immutable, so the receiver gets the invocation list as it is at this
            // point. OnSmsReceived must be attached before this line, or the receiver would hold
            // null.
            _smsVerificationReceiver = new SmsReceiver(_smsReceived);
            InitControls();
            PrepareCountryCodes();
        }

        // Loads the profile and country list on the Db handler, picks the starting country and
        // stores its prefix in AccountSettings. It then posts back to the UI handler to fill the
        // code field, Tag and adapter; until that post runs, the code field has neither adapter
        // nor Tag.
        private void PrepareCountryCodes() {
            HandlerPool.Instance.GetHandler(HandlerPool.Type.Db).Post(() => {
                _myProfile = EvmeTiaApplication.App.Core.Account.GetProfile();
                _countryItems = EvmeTiaApplication.App.Core.Account.GetCountriesFull()
                    .Select(t => new CountryItem {Name = t.Item1, ShortName = t.Item2, Dial = t.Item3}).ToList();
                CountryItem countryItem = null;
                try {
                    // With no profile or no stored country code, the default is the US entry;
                    // otherwise it is the entry whose ShortName equals the profile's code.
                    // DefaultIfEmpty supplies a built-in US item when nothing matches, so
                    // FirstOrDefault does not return null here.
                    if (_myProfile == null || string.IsNullOrWhiteSpace(_myProfile.PhoneCountryCode)) {
                        countryItem = _countryItems.Where(code => code.Dial.Equals("1") && code.ShortName.Equals("US"))
                            .DefaultIfEmpty(new CountryItem {Dial = "1", ShortName = "US", Name = "United States"})
                            .FirstOrDefault();
                    }
                    else {
                        countryItem = _countryItems.Where(code => code.ShortName.Equals(_myProfile.PhoneCountryCode))
                            .DefaultIfEmpty(new CountryItem {Dial = "1", ShortName = "US", Name = "United States"})
                            .FirstOrDefault();
                    }
                }
                catch (System.NullReferenceException) {
                    // A null Dial or ShortName in the list makes Equals throw
                    // NullReferenceException, and this US fallback then applies.
                    countryItem = new CountryItem {Dial = "1", ShortName = "US", Name = "United States"};
                    EvmeTiaApplication.App.AccountSettings.PhoneCode = "+" + countryItem.Dial;
                }
                // Example: Dial "1" and Name "United States" give the label "+1 United States" and
                // the code "+1". IsCodeValid later expects exactly this label format.
                EvmeTiaApplication.App.AccountSettings.PhoneCodeWithLabel = "+" + countryItem.Dial + " " + countryItem.Name;
                EvmeTiaApplication.App.AccountSettings.PhoneCode = "+" + countryItem.Dial;
                // The UI work is skipped if the activity is finishing, so views of a closing
                // screen are not filled.
                _uiHandler.Post(() => {
                    if (!IsFinishing) {
                        _phoneCode.Text = EvmeTiaApplication.App.AccountSettings.PhoneCodeWithLabel;
                        _phoneCode.SetSelection(_phoneCode.Text.Length);
                        // The send button builds the number from this Tag, not from the typed
                        // text.
                        _phoneCode.Tag = countryItem;
                        // ItemClick casts each row view's Tag to CountryItem, so this adapter's
                        // rows must carry one.
                        _phoneCode.Adapter = new CodesAdapter(this, Android.Resource.Layout.SimpleListItem1, _countryItems);
                        var phone = _phoneField.Text;
                        // Strips the dial prefix from a number already in the field: "+15551234"
                        // with Dial "1" becomes "5551234". The field is rewritten only when
                        // something was removed.
                        var phoneRemovedCode = string.IsNullOrWhiteSpace(phone) ? phone : phone.Replace("+" + countryItem.Dial, ""); 
                        if (phone != null && !phone.Equals(phoneRemovedCode)) {
                            _phoneField.Text = phoneRemovedCode;
                            _phoneField.SetSelection(phoneRemovedCode.Length);
                        }
                    }
                });
            });
        }

        // Cancels any pending debounced filter, unregisters the SMS receiver if a send left it
        // flagged, and stops listening for SMS results.
        protected override void OnDestroy() {
            base.OnDestroy();
            _phoneCode.OnDestroy();
            UnregisterReceiverIfNeeded();
            EvmeTiaApplication.App.Core.UnSubscribe<SmsResultEvent, SmsResultEventArgs>(HandleSmsResult);
        }

        // Inflates the three pages, wires their listeners and adds them to the flipper. The add
        // order fixes the child indices 0, 1 and 2 that OnBackPressed and IsSmsShown depend on.
        private void InitControls() {
            var windowFirstLaunchView = LayoutInflater.Inflate(Resource.Layout.window_first_launch, null);
            var windowFirstLaunchViewCoontacts = LayoutInflater.Inflate(Resource.Layout.window_first_launch_contacts, null);
            var windowFirstLaunchViewNavigation = LayoutInflater.Inflate(Resource.Layout.window_first_launch_navigation, null);
            // The first page holds two sub-views, profile and SMS, which UpdateProfileScreen
            // toggles without involving the flipper.
            _profileView = windowFirstLaunchView.FindViewById(Resource.Id.window_first_launch_profile);
            _smsView = windowFirstLaunchView.FindViewById(Resource.Id.window_first_launch_sms);
            _phoneVerificationScreenSendBtn = (Button) _smsView.FindViewById(Resource.Id.window_first_launch_sms_send_btn);
            _phoneVerificationScreenSkipBtn = (Button) _smsView.FindViewById(Resource.Id.window_first_launch_sms_skip_btn);
            _phoneProgress = (ProgressBar) _smsView.FindViewById(Resource.Id.window_first_launch_sms_progress);
            _phoneIcon = (ImageView) _smsView.FindViewById(Resource.Id.window_first_launch_sms_phone_icon);
            _phoneField = (EditText) _smsView.FindViewById(Resource.Id.window_first_launch_sms_phone_number);
            _phoneCode = (CodeAutoCompleteTextView) _smsView.FindViewById(Resource.Id.window_first_launch_sms_code);
            // Suggestions appear after the first typed character.
            _phoneCode.Threshold = 1;
            // Selecting a suggestion stores the CountryItem in Tag and writes the same "+dial
            // name" label that IsCodeValid matches.
            _phoneCode.ItemClick += (sender, e) => {
                var code = (CountryItem) e.View.Tag;
                _phoneCode.Tag = code;
                _phoneCode.Text = "+" + code.Dial + " " + code.Name;
                _phoneCode.SetSelection(_phoneCode.Text.Length);
            };
            _profileScreenNextStepBtn =
                (Button) windowFirstLaunchView.FindViewById(Resource.Id.window_first_launch_sms_next);
            // The profile and contacts pages use the same button id, so OnClick tells them apart
            // by this Tag (1 or 2).
            _profileScreenNextStepBtn.Tag = 1;
            _profileScreenCheckBox =
                windowFirstLaunchView.FindViewById<SwitchCompat>(Resource.Id.window_first_launch_check_profile);
            _actionvationCodeTimeoutLabel = _smsView.FindViewById(Resource.Id.window_first_launch_sms_code_timeout);
            _actionvationCodeEditText =
                _smsView.FindViewById<EditText>(Resource.Id.window_first_launch_sms_activation_code);
            _actionvationCodeButton = _smsView.FindViewById<Button>(Resource.Id.window_first_launch_sms_activate_btn);
            _actionvationCodeButton.SetOnClickListener(this);
            // Edit mode opens straight on the SMS sub-view with skipping hidden. It prefills the
            // number without its stored prefix, so "+15551234" with PhoneCode "+1" becomes
            // "5551234". PrepareCountryCodes may strip a prefix again once its UI post runs.
            if (_openForEdit) {
                UpdateProfileScreen(true);
                _phoneVerificationScreenSkipBtn.Visibility = ViewStates.Gone;
                _phoneField.Text = Intent.Extras.GetString(PhoneExtra);
                if (!String.IsNullOrEmpty(EvmeTiaApplication.App.AccountSettings.PhoneCode)) {
                    _phoneField.Text = _phoneField.Text.Replace(EvmeTiaApplication.App.AccountSettings.PhoneCode, "");
                }
                if (!String.IsNullOrEmpty(EvmeTiaApplication.App.AccountSettings.PhoneCodeWithLabel)) {
                    _phoneCode.Text = EvmeTiaApplication.App.AccountSettings.PhoneCodeWithLabel;
                    _phoneCode.SetSelection(_phoneCode.Text.Length);
                }
                _phoneField.SetSelection(_phoneField.Text.Length);
            }
            _contactsScreenNextStepBtn =
                (Button) windowFirstLaunchViewCoontacts.FindViewById(Resource.Id.window_first_launch_sms_next);
            _contactsScreenNextStepBtn.Tag = 2;
            _navigationScreenNextStepBtn =
                (Button) windowFirstLaunchViewNavigation.FindViewById(Resource.Id.window_first_launch_navigation_next);
            _profileScreenNextStepBtn.SetOnClickListener(this);
            _contactsScreenNextStepBtn.SetOnClickListener(this);
            _navigationScreenNextStepBtn.SetOnClickListener(this);
            _syncScreenCheckBox =
                windowFirstLaunchViewCoontacts.FindViewById<SwitchCompat>(Resource.Id.
                    window_first_launch_check_contacts);
            _profileScreenCheckBox.SetOnCheckedChangeListener(this);
            _syncScreenCheckBox.SetOnCheckedChangeListener(this);
            _phoneVerificationScreenSendBtn.SetOnClickListener(this);
            _phoneVerificationScreenSkipBtn.SetOnClickListener(this);
            // Children: 0 profile and phone, 1 contacts, 2 navigation.
            _viewFlipper = (ViewFlipper) FindViewById(Resource.Id.window_first_launch_view_flipper);
            _viewFlipper.AddView(windowFirstLaunchView);
            _viewFlipper.AddView(windowFirstLaunchViewCoontacts);
            _viewFlipper.AddView(windowFirstLaunchViewNavigation);
        }

        public void OnClick(View v) {
            // Both next buttons share this id; the Tag picks which switch value to keep before
            // advancing.
            if (v.Id == Resource.Id.window_first_launch_sms_next) {
                var index = (int) v.Tag;
                switch (index) {
                    case 1:
                        _sharePersonalInfo = _profileScreenCheckBox.Checked;
                        break;
                    case 2:
                        _syncContacts = _syncScreenCheckBox.Checked;
                        break;
                }
                _viewFlipper.ShowNext();
            }
            else if (v.Id == Resource.Id.window_first_launch_sms_send_btn) {
                // IsCodeValid shows its own toast on failure; an empty number is ignored without a
                // message.
                if (!IsCodeValid() || String.IsNullOrEmpty(_phoneField.Text)) return;
                // Only double spaces are removed, so "555  1234" becomes "5551234".
                _phoneNumber = _phoneField.Text.Replace("  ", "");
                // Flagged here, but registration happens only on SmsSent;
                // UnregisterReceiverIfNeeded tolerates the receiver not being registered yet.
                isReceiverRegistered = true;
                _phoneProgress.Visibility = ViewStates.Visible;
                _phoneIcon.Visibility = ViewStates.Gone;
                _phoneVerificationScreenSendBtn.Enabled = false;
                _phoneVerificationScreenSendBtn.Text = GetString(Resource.String.first_launch_waiting_sms_short);
                _actionvationCodeButton.Enabled = false;
                _actionvationCodeEditText.Enabled = false;
                // Example: a Tag with Dial "1" and the number "5551234" give "+15551234".
                var code = (CountryItem) _phoneCode.Tag;
                var codeWithPlus = "+" + code.Dial;
                var canonizedNumber = codeWithPlus + _phoneNumber;
                // If the loaded profile already has this exact number confirmed, no server call or
                // SMS is made and the step completes as confirmed.
                if (_myProfile != null && !String.IsNullOrWhiteSpace(_myProfile.Phone) && _myProfile.PhoneConfirmed && _myProfile.Phone.Equals(canonizedNumber)) {
                    HandlePhoneConfirmed();
                    return;
                }
                // On the Transport handler, the profile is updated on the server with the new
                // number and the country ShortName. The result of the later code request comes
                // back through HandleSmsResult, not here.
                HandlerPool.Instance.GetHandler(HandlerPool.Type.Transport).Post(() => {
                    var codeWithPlusAndName = codeWithPlus + " " + code.Name;
                    EvmeTiaApplication.App.Core.Account.UpdateProfile(EvmeTiaApplication.App.AccountSettings.UserName,
                        EvmeTiaApplication.App.AccountSettings.Email, canonizedNumber,
                        (res) => {
                            _logger.I("Successfully updated profile on server.");
                            EvmeTiaApplication.App.AccountSettings.Phone = canonizedNumber;
                            EvmeTiaApplication.App.AccountSettings.PhoneCodeWithLabel = codeWithPlusAndName;
                            EvmeTiaApplication.App.AccountSettings.PhoneCode = codeWithPlus;
                            EvmeTiaApplication.App.AccountSettings.CountryName = code.ShortName;
                            // The number is stored unconfirmed, both in settings and in the saved
                            // local profile, before SendConfirmationCodeToMe requests the code.
                            EvmeTiaApplication.App.AccountSettings.PhoneConfirmed = false;
                            var myProfile = EvmeTiaApplication.App.Core.Account.GetProfile();
                            myProfile.Phone = canonizedNumber;
                            myProfile.PhoneCountryCode = code.ShortName;
                            myProfile.PhoneConfirmed = false;
                            EvmeTiaApplication.App.Core.Account.SaveProfile(myProfile);
                            EvmeTiaApplication.App.Core.Account.SendConfirmationCodeToMe();
                        }, (ex) => {
                            // Failure is reported on the UI thread and resets the phone controls
                            // through HandleSmsError.
                            _logger.E("Failed to update profile: " + ex);
                            RunOnUiThread(() => {
                                Toast.MakeText(this, GetString(Resource.String.first_launch_error_updating_profile),
                                    ToastLength.Short).Show();
                                HandleSmsError();
                            });
                        }, code.ShortName);
                });
            }
            else if (v.Id == Resource.Id.window_first_launch_sms_activate_btn) {
                // Manual entry: the typed code takes the same path as a code read by the receiver.
                if (string.IsNullOrEmpty(_actionvationCodeEditText.Text)) return;
                _phoneVerificationScreenSendBtn.Enabled = false;
                _actionvationCodeButton.Enabled = false;
                _actionvationCodeEditText.Enabled = false;
                OnSmsReceived(_actionvationCodeEditText.Text);
            }
            else if (v.Id == Resource.Id.window_first_launch_sms_skip_btn) {
                // Unchecking fires OnCheckedChanged only if the switch was on; that returns the
                // first page to its profile sub-view before the contacts page shows.
                _profileScreenCheckBox.Checked = false;
                _viewFlipper.ShowNext();
            }
            else if (v.Id == Resource.Id.window_first_launch_navigation_next) {
                // Only the navigation page's button leads here.
                StartApp();
            }
        }

        // The profile switch toggles the first page between its profile and SMS sub-views. The
        // contacts switch writes its setting immediately, independent of the next button.
        public void OnCheckedChanged(CompoundButton buttonView, bool isChecked) {
            if (buttonView.Id == Resource.Id.window_first_launch_check_profile) {
                UpdateProfileScreen(_profileScreenCheckBox.Checked);
            }
            else if (buttonView.Id == Resource.Id.window_first_launch_check_contacts) {
                EvmeTiaApplication.App.AccountSettings.EnableContactBookSync = _syncScreenCheckBox.Checked;
            }
        }

        // Returns true only when the code text exactly equals some entry's "+dial name" label,
        // such as "+1 United States"; partial text like "+1" fails. A NullReferenceException, as
        // from an entry with null fields, also counts as invalid. Every false result shows the
        // invalid-prefix toast.
        private bool IsCodeValid() {
            var phoneCode = _phoneCode.Text;
            try {
                if (!string.IsNullOrEmpty(phoneCode)) {
                    if (_countryItems.Where(code => ("+" + code.Dial + " " + code.Name).Equals(phoneCode)).Any()) {
                        return true;
                    }
                }
            }
            catch (NullReferenceException) {
            }
            Toast.MakeText(this, Resource.String.first_launch_error_invalid_prefix, ToastLength.Short).Show();
            return false;
        }

        // Going back to the profile sub-view also turns SharePersonalInfo off and drops any
        // registered receiver, abandoning a verification in progress.
        private void UpdateProfileScreen(bool showSmsScreen) {
            if (showSmsScreen) {
                _profileView.Visibility = ViewStates.Gone;
                _smsView.Visibility = ViewStates.Visible;
            }
            else {
                _profileView.Visibility = ViewStates.Visible;
                _smsView.Visibility = ViewStates.Gone;
                EvmeTiaApplication.App.AccountSettings.SharePersonalInfo = false;
                UnregisterReceiverIfNeeded();
            }
        }

        // Dispatches verification results: SmsSent starts the timeout and registers the receiver,
        // CodeInvalid and Error reset the controls on the UI thread, and PhoneConfirmed completes
        // the step. Any other status is ignored.
        private void HandleSmsResult(SmsResultEventArgs args) {
            if (args.ResultStatus == SmsResultEventArgs.Result.SmsSent) {
                _logger.D("HandleSmsResult: SmsResultEventArgs.Result.SmsSent");
                // OnTimeout runs after SmsReceiver.SmsTimeoutTime unless OnSmsReceived cancels it
                // first.
                _uiHandler.PostDelayed(OnTimeout, SmsReceiver.SmsTimeoutTime);
                RegisterReceiver(_smsVerificationReceiver, _smsVerificationReceiver.SmsIntentFilter);
            }
            else if (args.ResultStatus == SmsResultEventArgs.Result.CodeInvalid) {
                _logger.D("HandleSmsResult: SmsResultEventArgs.Result.CodeInvalid");
                RunOnUiThread(() => {
                    Toast.MakeText(this, GetString(Resource.String.first_launch_invalid_sms_code), ToastLength.Short)
                        .Show();
                    HandleSmsError();
                });
            }
            else if (args.ResultStatus == SmsResultEventArgs.Result.Error) {
                _logger.D("HandleSmsResult: SmsResultEventArgs.Result.Error");
                RunOnUiThread(() => {
                    Toast.MakeText(this, GetString(Resource.String.first_launch_error_updating_profile), ToastLength.Short)
                        .Show();
                    HandleSmsError();
                });
            }
            else if (args.ResultStatus == SmsResultEventArgs.Result.PhoneConfirmed) {
                _logger.D("HandleSmsResult: SmsResultEventArgs.Result.PhoneConfirmed");
                HandlePhoneConfirmed();
            }
        }

        // Reveals manual code entry when no SMS arrived in time.
        private void OnTimeout() {
            _logger.D("OnTimeout");
            Toast.MakeText(this, GetString(Resource.String.first_launch_timeout_sms_code),
                ToastLength.Short).Show();
            // The label must be visible before HandleSmsError runs, because that is the condition
            // under which it enables the code field and button.
            _actionvationCodeTimeoutLabel.Visibility = ViewStates.Visible;
            _actionvationCodeButton.Visibility = ViewStates.Visible;
            HandleSmsError();
        }

        // Restores the send button, marks the phone icon as an error, clears the code field and
        // unregisters the receiver. The code field and activate button are re-enabled only after a
        // timeout has shown the label; otherwise they stay disabled from the send.
        private void HandleSmsError() {
            _logger.D("HandleSmsError");
            _phoneProgress.Visibility = ViewStates.Gone;
            _phoneIcon.Visibility = ViewStates.Visible;
            _phoneIcon.SetImageResource(Resource.Drawable.icon_phone_error);
            _phoneVerificationScreenSendBtn.Enabled = true;
            _phoneVerificationScreenSendBtn.Text = GetString(Resource.String.first_launch_send);
            if (_actionvationCodeTimeoutLabel.Visibility == ViewStates.Visible) {
                _actionvationCodeButton.Enabled = true;
                _actionvationCodeEditText.Enabled = true;
                _actionvationCodeEditText.Visibility = ViewStates.Visible;
            }
            _actionvationCodeEditText.Text = "";
            UnregisterReceiverIfNeeded();
        }

        // Turns on the phone-confirmed and personal-info sharing settings, then either returns Ok
        // to the caller in edit mode or moves to the contacts page.
        private void HandlePhoneConfirmed() {
            _logger.D("HandlePhoneConfirmed");
            RunOnUiThread(() => {
                _phoneProgress.Visibility = ViewStates.Gone;
                _phoneIcon.Visibility = ViewStates.Visible;
                _phoneIcon.SetImageResource(Resource.Drawable.icon_phone_active);
                EvmeTiaApplication.App.AccountSettings.PhoneConfirmed = true;
                EvmeTiaApplication.App.AccountSettings.SharePersonalInfo = true;
                if (_openForEdit) {
                    SetResult(Result.Ok);
                    Finish();
                }
                else {
                    _viewFlipper.ShowNext();
                }
            });
        }

        // Handles a code from the receiver or the activate button: it shows the code, cancels the
        // timeout and the receiver, and sends the code to the server on the Transport handler. The
        // verdict arrives as CodeInvalid or PhoneConfirmed in HandleSmsResult.
        private void OnSmsReceived(string smsCode) {
            _logger.D("OnSmsReceived");
            _actionvationCodeEditText.Visibility = ViewStates.Visible;
            _actionvationCodeEditText.Text = smsCode;
            _uiHandler.RemoveCallbacks(OnTimeout);
            UnregisterReceiverIfNeeded();
            HandlerPool.Instance.GetHandler(HandlerPool.Type.Transport).Post(() => {
                EvmeTiaApplication.App.Core.Account.SendConfirmationCode(smsCode);
            });
        }

        // Applies the personal-info sharing choice through ContactSyncManager, opens chats and
        // closes this screen.
        private void StartApp() {
            _logger.D("StartApp");
            ContactSyncManager.Instance.HandlerSharePersonalInfo();
            ChatsActivity.Open(this);
            Finish();
        }

        // Back moves through the flow in reverse. On page 0 outside edit mode, the SMS sub-view
        // returns to the profile sub-view instead of leaving the screen.
        public override void OnBackPressed() {
            if (_viewFlipper.DisplayedChild == 0) {
                if (IsSmsShown && !_openForEdit) {
                    // Unchecking fires the switch listener only when the switch was on, so
                    // UpdateProfileScreen(false) is also called directly to change the sub-view
                    // either way.
                    _profileScreenCheckBox.Checked = false;
                    UpdateProfileScreen(false);
                    return;
                }
                base.OnBackPressed();
            }
            else {
                if (_viewFlipper.DisplayedChild == 1) {
                    _viewFlipper.ShowPrevious();
                }
                else {
                    // From the navigation page, the phone controls are reset and any pending
                    // timeout is cancelled before going back to the contacts page.
                    _phoneField.Text = "";
                    _phoneVerificationScreenSendBtn.Enabled = true;
                    _phoneVerificationScreenSendBtn.Text = GetString(Resource.String.first_launch_activate);
                    _phoneProgress.Visibility = ViewStates.Gone;
                    _phoneIcon.Visibility = ViewStates.Gone;
                    _uiHandler.RemoveCallbacks(OnTimeout);
                    _viewFlipper.ShowPrevious();
                }
            }
        }

        // Clearing the flag first makes repeated calls no-ops. UnregisterReceiver throws
        // IllegalArgumentException for a receiver that is not registered, as after a send whose
        // SmsSent never came; the catch only prints the stack trace.
        private void UnregisterReceiverIfNeeded() {
            _logger.D("UnregisterReceiverIfNeeded isReceiverRegistered=" + isReceiverRegistered);
            if (isReceiverRegistered) {
                isReceiverRegistered = false;
                try {
                    UnregisterReceiver(_smsVerificationReceiver);
                }
                catch (Java.Lang.IllegalArgumentException e) {
                    e.PrintStackTrace();
                }
            }
        }

        // True only on page 0 with the SMS sub-view showing.
        bool IsSmsShown {
            get { return _viewFlipper.DisplayedChild == 0 && _smsView.Visibility == ViewStates.Visible; }
        }
    }
}
