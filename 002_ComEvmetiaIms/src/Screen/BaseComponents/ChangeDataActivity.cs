/*
 * Shows one of four account-edit forms (password, e-mail, password hint, PIN) in a single
 * activity, chosen by the screen-name extra that the static Open methods put on the launching
 * intent. OnCreate reads that extra, and SetupUI sets the title, inflates the matching form and
 * restores any text saved by OnSaveInstanceState. A confirm click is routed by the same name to a
 * handler that validates the fields and shows a dialog for the first failing check. The password,
 * hint and PIN handlers then show a shared progress dialog, do the account work on the Db handler
 * and post the outcome back through the UI handler.
 */
using System; 

using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Utilities.FileUtilities;
using Com.Evmetia.Ims.Screens.Widget.MaterialDialog;
using Android.Content.Res;
using Com.Evmetia.Ims.Utilities;

namespace Com.Evmetia.Ims.Screen.BaseComponents
{
    [Activity(Theme = "@style/Theme.EvmeTia.ChangeData")]
    public class ChangeDataActivity : CloseableFragmentActivity, View.IOnClickListener
    {
        /// <summary>
        /// Intent extra key holding one of the four screen names below; every branch in this class
        /// compares _screenName against those names with Equals.
        /// </summary>
        public const String ScreenName = "screen_name";

        public const String ChangePasswordName = "change_password_name";
        public const String ChangeEmailName = "change_email_name";
        public const String ChangePasswordHint = "change_password_hint";
        public const String ChangePin = "change_pin";

        /// <summary>
        /// Bundle keys for saving the three fields' text across recreation; which form field each
        /// key holds depends on the screen, because each Prepare method assigns the fields
        /// differently.
        /// </summary>
        public const String EditText1Extra = "EditText1Extra";
        public const String EditText2Extra = "EditText2Extra";
        public const String EditText3Extra = "EditText3Extra";

        #region Fields

        private Button _confirmButton;
        /// <summary>
        /// _editText1 to _editText3 are bound by the Prepare method for the current screen; the
        /// email, hint and PIN forms set only the first two, so _editText3 stays null there and the
        /// shared helpers check each field for null.
        /// </summary>
        private EditText _editText1;
        private EditText _editText2;
        private EditText _editText3;
        private LinearLayout _dataLayout; 

        /// <summary>
        /// Set once by ResolveIntent from the launching intent; it stays null if the intent carried
        /// no extras.
        /// </summary>
        private string _screenName;

        /// <summary>
        /// Background work on the Db handler posts its results back through this handler, so the
        /// dialogs are shown only on the UI thread.
        /// </summary>
        private Handler _uiHandler;
        /// <summary>
        /// Created lazily by ShowProgressDialog and reused by all flows, so its message is the same
        /// on every screen.
        /// </summary>
        private ProgressDialog _progressDialog;

        #endregion

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ChangeData);
            // Must be set before any confirm click, because the background callbacks post their
            // results through it.
            _uiHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.UI);

            // ResolveIntent has to run before SetupUI, which reads _screenName to choose the
            // title, the button text and the form.
            ResolveIntent();

            SetupUI(bundle);

            // On tablets the title goes in a custom toolbar instead (see SetupUI), so the action
            // bar's up arrow is enabled only on phones.
            if (!EvmeTiaApplication.App.IsTablet)
            {
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }
        }

        /// <summary>
        /// Only fields that the current form created are saved; SetupUI reads the same keys back
        /// when the activity is recreated.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            if (_editText1 != null)
            {
                outState.PutString(EditText1Extra, _editText1.Text);
            }

            if (_editText2 != null)
            {
                outState.PutString(EditText2Extra, _editText2.Text);
            }

            if (_editText3 != null)
            {
                outState.PutString(EditText3Extra, _editText3.Text);
            }
            base.OnSaveInstanceState(outState);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Dismisses a progress dialog that is still showing when the activity goes away, for
            // example when it is destroyed while background work is running.
            DismissProgressDialog();
        }

        /// <summary>
        /// Reads the screen name that Start put on the intent; when the intent has no extras at
        /// all, the field keeps its null value.
        /// </summary>
        private void ResolveIntent()
        {
            Bundle extras = Intent.Extras;
            if (extras == null)
            {
                return;
            }

            _screenName = extras.GetString(ScreenName);
        }

        /// <summary>
        /// Sets the button text and click listener, puts the title in the action bar on phones or
        /// in the custom toolbar on tablets, then builds the form and restores any saved text.
        /// </summary>
        private void SetupUI(Bundle bundle)
        {
            _confirmButton = (Button)FindViewById(Resource.Id.confirm_button);
            _confirmButton.Text = GetButtonName();
            _confirmButton.SetOnClickListener(this);

            if (!EvmeTiaApplication.App.IsTablet)
            {
                SupportActionBar.Title = GetTitle();
            }
            else
            {
                var toolbar = FindViewById(Resource.Id.toolbar_container);
                toolbar.Visibility = ViewStates.Visible;

                var title = (TextView)FindViewById(Resource.Id.toolbar_title);
                title.Text = GetTitle();
            }

            // Must come before the restore below: the EditText fields are assigned only when the
            // form is inflated, so restoring any earlier would find them all null.
            PrepareDataContent();

            // bundle is non-null only when the activity is being recreated; a key that was never
            // saved yields null text.
            if (bundle != null)
            {
                if (_editText1 != null)
                {
                    _editText1.Text = bundle.GetString(EditText1Extra);
                }
                if (_editText2 != null)
                {
                    _editText2.Text = bundle.GetString(EditText2Extra);
                }
                if (_editText3 != null)
                {
                    _editText3.Text = bundle.GetString(EditText3Extra);
                }
            }
        }

        /// <summary>
        /// Maps the screen name to its title resource; an unrecognised name gives the literal "No
        /// Data".
        /// </summary>
        protected String GetTitle()
        {
            if (_screenName.Equals(ChangePasswordName))
            {
                return GetString(Resource.String.change_password_activity_name);
            }
            if (_screenName.Equals(ChangeEmailName))
            {
                return GetString(Resource.String.change_email_activity_name);
            }
            if (_screenName.Equals(ChangePasswordHint))
            {
                return GetString(Resource.String.change_password_hint_activity_name);
            }
            if (_screenName.Equals(ChangePin))
            {
                return GetString(Resource.String.change_pin_activity_name);
            }
            return "No Data";
        }

        /// <summary>
        /// All four known screens use the same change_button_text resource; only an unrecognised
        /// name gives "No Data".
        /// </summary>
        private String GetButtonName()
        {
            if (_screenName.Equals(ChangePasswordName))
            {
                return GetString(Resource.String.change_button_text);
            }
            if (_screenName.Equals(ChangeEmailName))
            {
                return GetString(Resource.String.change_button_text);
            }
            if (_screenName.Equals(ChangePasswordHint))
            {
                return GetString(Resource.String.change_button_text);
            }
            if (_screenName.Equals(ChangePin))
            {
                return GetString(Resource.String.change_button_text);
            }
            return "No Data";
        }

        /// <summary>
        /// Inflates exactly one form into the data container; with an unknown screen name nothing
        /// is inflated and all three fields stay null.
        /// </summary>
        private void PrepareDataContent()
        {
            _dataLayout = (LinearLayout)FindViewById(Resource.Id.data_container_layout);
            if (_screenName.Equals(ChangePasswordName))
            {
                PrepareChangePasswordData();
                return;
            }

            if (_screenName.Equals(ChangeEmailName))
            {
                PrepareChangeEmailData();
                return;
            }

            if (_screenName.Equals(ChangePasswordHint))
            {
                PrepareChangePasswordHintData();
                return;
            }

            if (_screenName.Equals(ChangePin))
            {
                PrepareChangePinData();
                return;
            }
        }

        /// <summary>
        /// Attaches the password form to _dataLayout; _editText1 reads the confirm_password_text
        /// view, while _editText2 and _editText3 are the two views that HandlePasswordChange
        /// requires to match.
        /// </summary>
        private void PrepareChangePasswordData()
        {
            View contentView = LayoutInflater.From(this).Inflate(Resource.Layout.ChangeDataPassword, _dataLayout, true);
            _editText1 = (EditText)contentView.FindViewById(Resource.Id.confirm_password_text);

            _editText2 = (EditText)contentView.FindViewById(Resource.Id.new_password_text);
            _editText3 = (EditText)contentView.FindViewById(Resource.Id.old_password_text);

            SetPaddings();
        }

        private void PrepareChangeEmailData()
        {
            // The email form binds only two fields: the new address in _editText1 and the password
            // view in _editText2.
            View contentView = LayoutInflater.From(this).Inflate(Resource.Layout.ChangeDataEmail, _dataLayout, true);
            _editText1 = (EditText)contentView.FindViewById(Resource.Id.new_email_text);
            _editText2 = (EditText)contentView.FindViewById(Resource.Id.confirm_password_text);

            SetPaddings();
        }

        private void PrepareChangePasswordHintData()
        {
            // The hint and PIN screens share the ChangeDataUpdateHint layout and differ only in
            // the label text and, for PIN, in the input rules on _editText1.
            View contentView = LayoutInflater.From(this).Inflate(Resource.Layout.ChangeDataUpdateHint, _dataLayout, true);
            var label = (TextView)contentView.FindViewById(Resource.Id.label_text);
            label.Text = GetString(Resource.String.password_hint_label);

            _editText1 = (EditText)contentView.FindViewById(Resource.Id.new_value_text);

            _editText2 = (EditText)contentView.FindViewById(Resource.Id.confirm_password_text);

            SetPaddings();
        }

        private void PrepareChangePinData()
        {
            View contentView = LayoutInflater.From(this).Inflate(Resource.Layout.ChangeDataUpdateHint, _dataLayout, true);
            var label = (TextView)contentView.FindViewById(Resource.Id.label_text);
            label.Text = GetString(Resource.String.pin_hint_label);

            _editText1 = (EditText)contentView.FindViewById(Resource.Id.new_value_text);
            // The length filter caps input at 4 characters, and HandleChangePin rejects fewer than
            // 4, so only a PIN of exactly 4 characters is accepted.
            _editText1.SetFilters(new Android.Text.IInputFilter[] { new InputFilterLengthFilter(4) });
            _editText2 = (EditText)contentView.FindViewById(Resource.Id.confirm_password_text);
            // Numeric password input gives a digit keypad with masked characters.
            _editText1.InputType = InputTypes.ClassNumber | InputTypes.NumberVariationPassword;

            SetPaddings();
        }

        /// <summary>
        /// Applies 10 dp of padding on every side to whichever fields the form created, converted
        /// to pixels for the current screen density.
        /// </summary>
        private void SetPaddings()
        {
            int padding10 = ImageUtils.GetPixelsFromDips(10f);
            if (_editText1 != null)
            {
                _editText1.SetPadding(padding10, padding10, padding10, padding10);
            }
            if (_editText2 != null)
            {
                _editText2.SetPadding(padding10, padding10, padding10, padding10);
            }
            if (_editText3 != null)
            {
                _editText3.SetPadding(padding10, padding10, padding10, padding10);
            }
         }

        /// <summary>
        /// Checks run in order and stop at the first failure with a dialog: _editText1 must be
        /// non-empty, then _editText2 and _editText3 must both be non-empty and equal, then
        /// _editText2 must pass UserDataUtils.CheckPassword.
        /// </summary>
        private void HandlePasswordChange()
        {
            if (_editText1.Text.Equals(""))
            {
                var dialogBuilder = new MaterialCompatBuilder(this);
                dialogBuilder.SetMessage(GetString(Resource.String.change_password_confirm_validator));
                dialogBuilder.SetPositiveButton(GetString(Resource.String.ok_button_text), (dialog, which) => {
                    dialog.Dismiss();
                });

                Dialog myDialog = dialogBuilder.Create();
                myDialog.Show();
                return;
            }

            // For example, "abc1" and "abc2" fail here with the change_password_new_not_entered
            // message even though neither field is empty.
            if (_editText2.Text.Equals("") 
                || _editText3.Text.Equals("")
                || !_editText2.Text.Equals(_editText3.Text))
            {
                var dialogBuilder = new MaterialCompatBuilder(this);
                dialogBuilder.SetMessage(GetString(Resource.String.change_password_new_not_entered));
                dialogBuilder.SetPositiveButton(GetString(Resource.String.ok_button_text), (dialog, which) => {
                    dialog.Dismiss();
                });

                Dialog myDialog = dialogBuilder.Create();
                myDialog.Show();
                return;
            }

            // A null or empty result means the new password is acceptable; any other string is
            // itself the message shown to the user.
            var check = UserDataUtils.CheckPassword(this, _editText2.Text);
            if (!string.IsNullOrEmpty(check))
            {
                var dialogBuilder = new MaterialCompatBuilder(this);
                dialogBuilder.SetMessage(check);
                dialogBuilder.SetPositiveButton(GetString(Resource.String.ok_button_text), (dialog, which) => {
                    dialog.Dismiss();
                });

                Dialog myDialog = dialogBuilder.Create();
                myDialog.Show();
                return;
            }

            // From here the work leaves the UI thread; the progress dialog stays up until the
            // posted callback dismisses it.
            ShowProgressDialog();
            // The Db handler runs the account call, and the field texts are read inside this
            // lambda on that handler's thread.
            HandlerPool.Instance.GetHandler(HandlerPool.Type.Db).Post(new Action(() => 
            {
                var updated = false;
                try 
                {
                    // Unlike the hint and PIN screens, the current password is passed straight to
                    // ChangePassword.
                    updated = EvmeTiaApplication.App.Core.Account.ChangePassword(_editText1.Text, _editText2.Text,
                                                                          FileUtils.GetContainerInfo(EvmeTiaApplication.App.AccountSettings.GetUserContainerInfo()));
                }
                catch(Exception ex)
                {
                    // A thrown exception is logged and treated the same as ChangePassword
                    // returning false.
                    Console.WriteLine(ex.Message + ": " + ex.StackTrace);
                    updated = false;
                }
                finally
                {
                    // Posted from finally, so a result dialog follows whether the call returned or
                    // threw.
                    _uiHandler.Post(new Action(delegate()
                    {
                        // If the activity is already closing, no dialogs are touched.
                        if (IsFinishing)
                        {
                            return;
                        }
                        DismissProgressDialog();

                        var dialogBuilder = new MaterialCompatBuilder(this);
                        dialogBuilder.SetMessage(GetString(updated ? Resource.String.change_password_complete : Resource.String.change_password_error));
                        dialogBuilder.SetPositiveButton(GetString(Resource.String.ok_button_text), (dialog, which) => {
                            dialog.Dismiss();
                            // Only a successful change closes the activity once the user
                            // acknowledges; on failure the form stays open for another try.
                            if(updated)
                            {
                                Finish();
                            }
                        });

                        Dialog myDialog = dialogBuilder.Create();
                        myDialog.Show();
                    }));
                }
            }));
        }

        /// <summary>
        /// Checks _editText1 and then _editText2 for empty text, showing a dialog for the first
        /// empty field.
        /// </summary>
        private void HandleEmailChange()
        {
            if (_editText1.Text.Equals(""))
            {
                var dialogBuilder = new MaterialCompatBuilder(this);
                dialogBuilder.SetMessage(GetString(Resource.String.change_email_new_not_entered));
                dialogBuilder.SetPositiveButton(GetString(Resource.String.ok_button_text), (dialog, which) => {
                    dialog.Dismiss();
                });

                Dialog myDialog = dialogBuilder.Create();
                myDialog.Show();
                return;
            }

            if (_editText2.Text.Equals(""))
            {
                var dialogBuilder = new MaterialCompatBuilder(this);
                dialogBuilder.SetMessage(GetString(Resource.String.change_password_confirm_validator));
                dialogBuilder.SetPositiveButton(GetString(Resource.String.ok_button_text), (dialog, which) => {
                    dialog.Dismiss();
                });

                Dialog myDialog = dialogBuilder.Create();
                myDialog.Show();
                return;
            }
        }

        /// <summary>
        /// Requires a non-empty hint in _editText1 and a non-empty password in _editText2; then, on
        /// the Db handler, checks that password with IsPasswordValid before calling UpdateHint.
        /// </summary>
        private void HandleChangePasswordHint()
        {
            if (_editText1.Text.Equals(""))
            {
                var dialogBuilder = new MaterialCompatBuilder(this);
                dialogBuilder.SetMessage(GetString(Resource.String.change_password_hint_new_not_entered));
                dialogBuilder.SetPositiveButton(GetString(Resource.String.ok_button_text), (dialog, which) => {
                    dialog.Dismiss();
                });

                Dialog myDialog = dialogBuilder.Create();
                myDialog.Show();
                return;
            }

            if (_editText2.Text.Equals(""))
            {
                var dialogBuilder = new MaterialCompatBuilder(this);
                dialogBuilder.SetMessage(GetString(Resource.String.change_password_confirm_validator));
                dialogBuilder.SetPositiveButton(GetString(Resource.String.ok_button_text), (dialog, which) => {
                    dialog.Dismiss();
                });

                Dialog myDialog = dialogBuilder.Create();
                myDialog.Show();
                return;
            }

            ShowProgressDialog();
            HandlerPool.Instance.GetHandler(HandlerPool.Type.Db).Post(new Action(() => 
            {
                // Skips the account work if the activity began finishing while this task waited in
                // the queue; the progress dialog is then left for OnDestroy to dismiss.
                if(IsFinishing)
                {
                    return;
                }

                // The password in _editText2 is checked against the user's container before the
                // hint changes; a mismatch shows the wrong-password dialog instead.
                if(EvmeTiaApplication.App.Core.Account.IsPasswordValid(_editText2.Text, 
                                                                              FileUtils.GetContainerInfo(EvmeTiaApplication.App.AccountSettings.GetUserContainerInfo())))
                {
                    // Stays false if UpdateHint throws, so the error message is shown.
                    bool result = false;
                    try 
                    {
                        result = EvmeTiaApplication.App.Core.Account.UpdateHint(_editText1.Text);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message + ": " + ex.StackTrace);
                    }
                    _uiHandler.Post(new Action(delegate()
                    {
                        if (IsFinishing)
                        {
                            return;
                        }
                        DismissProgressDialog();

                        var dialogBuilder = new MaterialCompatBuilder(this);
                        dialogBuilder.SetMessage(GetString(result ? Resource.String.change_password_hint_complete : Resource.String.change_password_hint_error));
                        dialogBuilder.SetPositiveButton(GetString(Resource.String.ok_button_text), (dialog, which) => {
                            dialog.Dismiss();
                            if(result)
                            {
                                Finish();
                            }
                        });

                        Dialog myDialog = dialogBuilder.Create();
                        myDialog.Show();
                    }));
                }
                else
                {
                    _uiHandler.Post(new Action(() =>
                    {
                        if (IsFinishing)
                        {
                            return;
                        }
                        DismissProgressDialog();

                        var dialogBuilder = new MaterialCompatBuilder(this);
                        dialogBuilder.SetMessage(GetString(Resource.String.change_password_hint_wrong_password));
                        dialogBuilder.SetPositiveButton(GetString(Resource.String.ok_button_text), (dialog, which) => {
                            dialog.Dismiss();
                        });

                        Dialog myDialog = dialogBuilder.Create();
                        myDialog.Show();
                    }));
                }
            }));
        }

        /// <summary>
        /// Follows the same shape as the hint flow, with an extra length check, so the new PIN in
        /// _editText1 must be exactly 4 characters before the password in _editText2 is verified.
        /// </summary>
        private void HandleChangePin()
        {
            if (_editText1.Text.Equals(""))
            {
                var dialogBuilder = new MaterialCompatBuilder(this);
                dialogBuilder.SetMessage(GetString(Resource.String.change_pin_new_not_entered));
                dialogBuilder.SetPositiveButton(GetString(Resource.String.ok_button_text), (dialog, which) => {
                    dialog.Dismiss();
                });

                Dialog myDialog = dialogBuilder.Create();
                myDialog.Show();
                return;
            }

            // With the 4-character filter in place, "123" fails here while "1234" passes.
            if (_editText1.Text.Length < 4)
            {
                var dialogBuilder = new MaterialCompatBuilder(this);
                dialogBuilder.SetMessage(GetString(Resource.String.change_pin_error));
                dialogBuilder.SetPositiveButton(GetString(Resource.String.ok_button_text), (dialog, which) => {
                    dialog.Dismiss();
                });

                Dialog myDialog = dialogBuilder.Create();
                myDialog.Show();
                return;
            }

            if (_editText2.Text.Equals(""))
            {
                var dialogBuilder = new MaterialCompatBuilder(this);
                dialogBuilder.SetMessage(GetString(Resource.String.change_password_confirm_validator));
                dialogBuilder.SetPositiveButton(GetString(Resource.String.ok_button_text), (dialog, which) => {
                    dialog.Dismiss();
                });

                Dialog myDialog = dialogBuilder.Create();
                myDialog.Show();
                return;
            }

            ShowProgressDialog();
            HandlerPool.Instance.GetHandler(HandlerPool.Type.Db).Post(new Action(() => 
            {
                if(IsFinishing)
                {
                    return;
                }

                if(EvmeTiaApplication.App.Core.Account.IsPasswordValid(_editText2.Text,
                                                                     FileUtils.GetContainerInfo(EvmeTiaApplication.App.AccountSettings.GetUserContainerInfo())))
                {
                    bool result = false;
                    try 
                    {
                        // int.Parse turns the digits into a number, so a PIN such as 0123 is
                        // passed as 123.
                        EvmeTiaApplication.App.Core.Account.UpdatePin(int.Parse(_editText1.Text));
                        // Success means only that UpdatePin did not throw; any exception,
                        // including a parse failure, leaves result false.
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message + ": " + ex.StackTrace);
                    }
                    _uiHandler.Post(new Action(delegate()
                    {
                        if (IsFinishing)
                        {
                            return;
                        }
                        DismissProgressDialog();

                        var dialogBuilder = new MaterialCompatBuilder(this);
                        dialogBuilder.SetMessage(GetString(result ? Resource.String.change_pin_complete : Resource.String.change_pin_update_error));
                        dialogBuilder.SetPositiveButton(GetString(Resource.String.ok_button_text), (dialog, which) => {
                            dialog.Dismiss();
                            if(result)
                            {
                                Finish();
                            }
                        });

                        Dialog myDialog = dialogBuilder.Create();
                        myDialog.Show();
                    }));
                }
                else
                {
                    _uiHandler.Post(new Action(() =>
                    {
                        if (IsFinishing)
                        {
                            return;
                        }
                        DismissProgressDialog();

                        var dialogBuilder = new MaterialCompatBuilder(this);
                        // The PIN flow reuses the hint screen's wrong-password message.
                        dialogBuilder.SetMessage(GetString(Resource.String.change_password_hint_wrong_password));
                        dialogBuilder.SetPositiveButton(GetString(Resource.String.ok_button_text), (dialog, which) => {
                            dialog.Dismiss();
                        });

                        Dialog myDialog = dialogBuilder.Create();
                        myDialog.Show();
                    }));
                }
            }));
        }

        /// <summary>
        /// Hides the keyboard for the focused view, creates the dialog on first use and shows it
        /// only when it is not already showing, so repeated confirm taps don't stack dialogs.
        /// </summary>
        private void ShowProgressDialog()
        {
            EvmeTiaApplication.App.HideKeyboard(Window.CurrentFocus);

            if(_progressDialog == null)
            {
                _progressDialog = new ProgressDialog(this);
                _progressDialog.SetMessage(GetString(Resource.String.changing_password_text));
            }
            if (!_progressDialog.IsShowing)
            {
                _progressDialog.Show();
            }
        }

        /// <summary>
        /// Does nothing when the dialog was never created or is already hidden, so OnDestroy and
        /// every result path can call it.
        /// </summary>
        private void DismissProgressDialog()
        {
            if (_progressDialog != null && _progressDialog.IsShowing)
            {
                _progressDialog.Dismiss();
            }
        }

        /// <summary>
        /// Each Open method launches this activity for one screen through Start.
        /// </summary>
        public static void OpenChangePassword(Activity activity)
        {
            Start(activity, ChangePasswordName);
        }

        public static void OpenChangeEmail(Activity activity)
        {
            Start(activity, ChangeEmailName);
        }

        public static void OpenChangePasswordHint(Activity activity)
        {
            Start(activity, ChangePasswordHint);
        }

        public static void OpenChangePin(Activity activity)
        {
            Start(activity, ChangePin);
        }

        /// <summary>
        /// Puts the screen name under ScreenName so that ResolveIntent can read it in the new
        /// activity.
        /// </summary>
        private static void Start(Activity activity, String name)
        {
            var intent = new Intent(activity, typeof(ChangeDataActivity));

            intent.PutExtra(ScreenName, name);
            activity.StartActivity(intent);
        }

        /// <summary>
        /// Only the confirm button registers this listener, so the view argument is not inspected;
        /// the screen name alone picks the handler, and an unknown name does nothing.
        /// </summary>
        public void OnClick(View v)
        {
            if (_screenName.Equals(ChangePasswordName))
            {
                HandlePasswordChange();
                return;
            }

            if (_screenName.Equals(ChangeEmailName))
            {
                HandleEmailChange();
                return;
            }

            if (_screenName.Equals(ChangePasswordHint))
            {
                HandleChangePasswordHint();
                return;
            }

            if (_screenName.Equals(ChangePin))
            {
                HandleChangePin();
                return;
            }
        }
    }
}
