/*
 * Drives the sign-in screen: after the first layout it measures the logo, moves the logo up and
 * slides the login form in, and checks the login and password when Sign In is tapped. Sign-in
 * first resolves the typed login through stored container info, then either signs in with an
 * existing container file or, when no file exists, shows a PIN panel whose result leads to a
 * new-device sign-in. Both paths run inside the host's DoWorkAction and post their results to the
 * UI handler. On success they encrypt and write the container, store credentials and report
 * completion once; on failure they bring the form back and report the error. The static
 * AuthorizationActivity._isApearAnimationShown flag lets later views snap straight to the final
 * layout instead of replaying the intro.
 */
#region

using Android.Animation;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Mono.EvmeTia.Core.BL.Bean;
using Com.Evmetia.Ims.Screens.Authorization.LogoAnimation;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Utilities.FileUtilities;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Utilities.LoggerUtils;
using Com.Evmetia.Ims.Screens.Widget.MaterialDialog;
using Com.Evmetia.Ims.Screens.Widget;
using Com.Evmetia.Ims.Utilities;
using Com.Evmetia.Ims.UserSettings;
using System;

#endregion

namespace Com.Evmetia.Ims.Screens.Authorization.Fragments
{
    using Animation = Android.Views.Animations.Animation;

    /// <summary>
    /// The host activity must implement IAuthListener, because OnAttach casts it. It must also be
    /// an AuthorizationActivity, because the join and restore-password actions cast Activity to
    /// that type.
    /// </summary>
    public class AuthorizationFragment : Fragment, View.IOnClickListener, Animation.IAnimationListener, ViewTreeObserver.IOnGlobalLayoutListener
    {
        #region Constants

        private const int TranslateAnimationDurationShow = 120;
        private const int AlphaAnimationDurationShow = 120;
        private const int TranslateAnimationDurationHide = 50;
        private const int AlphaAnimationDurationHide = 50;
        /// <summary>
        /// Delay in milliseconds applied to the show set through StartOffset.
        /// </summary>
        private const int ShowAnimationOffset = 100;
        private const int LogoAnimationDuration = 200;
        private const int LogoAnimationDurationLandscape = 200;
        /// <summary>
        /// Public so that other code can find the PIN request dialog by this tag.
        /// </summary>
        public const string PinRequestDialogTag = "pin_request_dialog_tag";
        #endregion

        #region Views

        private View _rootView;
        private RelativeLayout _contentWrapper;
        private readonly LogoView _surfaceLogo;
        private GlowingImageView _logo;
        private EditText _loginField;
        private EditText _passwordField;
        private TextView _usernameLabel;
        private Button _signInBtn;
        private Button _joinBtn;
        private Button _aboutBtn;
        private ImageView _passwordQst;
        #endregion

        #region Private fields
        /// <summary>
        /// Both offsets are 20 dp converted to pixels once, when the fragment is constructed; only
        /// _topOffset is read in this class.
        /// </summary>
        private readonly int _endPosition = ImageUtils.GetPixelsFromDips(20);
        private readonly int _topOffset = ImageUtils.GetPixelsFromDips(20);
        private int _logoHeight;
        private int _stardtPosition;
        /// <summary>
        /// Counts OnAnimationStart calls and stops counting at 2. OnAnimationEnd treats 1 as the
        /// show animation and any other value as the hide animation.
        /// </summary>
        private int _currentAnimNumber;
        /// <summary>
        /// Set by the first OnSignInFinished so that OnAuthorizationFinished fires at most once per
        /// fragment instance.
        /// </summary>
        private bool _isLocked;
        /// <summary>
        /// Set by DoFirstAnimation and reused by DoSecondAnimation, so the hide motion takes as
        /// long as the last intro motion.
        /// </summary>
        private int _duration;
        /// <summary>
        /// Target translationY of the logo. It is computed once in OnGlobalLayout and is negative,
        /// so the logo moves up.
        /// </summary>
        private int _logoTranslationEnd;
        private AnimationSet _contentAnimatorShow;
        private AnimationSet _contentAnimatorHide;
        private AccountSettings _accountSettings;
        private UserInfo _response;
        /// <summary>
        /// Login used by the latest sign-in attempt; StoreUserCredentials compares it with the
        /// returned profile name.
        /// </summary>
        private string _login;
        private IAuthListener _authListener;
        private EvmeTiaLogger _logger;

        private PinController _pinController;
        #endregion

        public static AuthorizationFragment NewInstance()
        {
            return new AuthorizationFragment();
        }

        public override void OnAttach(Android.App.Activity activity)
        {
            base.OnAttach(activity);
            // Throws InvalidCastException if the activity does not implement IAuthListener.
            _authListener = (IAuthListener)activity;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetHasOptionsMenu(true);
            PrepareAnimation();

            // Each creation of the fragment clears the stored container config info. A successful
            // sign-in later passes GetContainerConfigInfo() to EncryptContainerAndWriteByConfig.
            FileUtils.RemoveContainerConfigInfo();

            _logger = EvmetiaLoggerFactory.CreateLogger("AuthorizationFragment");
        }

        private void PrepareAnimation()
        {
            // With shareInterpolator set to false, each child animation keeps its own
            // AccelerateInterpolator.
            _contentAnimatorShow = new AnimationSet(false);
            _contentAnimatorHide = new AnimationSet(false);

            // Starts 20% of the view's own height below its place and slides to rest; for a 500 px
            // wrapper that is 100 px.
            var translateAnimationShow = new TranslateAnimation(Dimension.RelativeToSelf, 0f, Dimension.RelativeToSelf, 0f, Dimension.RelativeToSelf, 0.2f, Dimension.RelativeToSelf, 0f)
            {
                Interpolator = new AccelerateInterpolator(),
                Duration = TranslateAnimationDurationShow
            };
            var alphaAnimationShow = new AlphaAnimation(0f, 1f)
            {
                Interpolator = new AccelerateInterpolator(),
                Duration = AlphaAnimationDurationShow
            };

            _contentAnimatorShow.AddAnimation(translateAnimationShow);
            _contentAnimatorShow.AddAnimation(alphaAnimationShow);
            _contentAnimatorShow.SetAnimationListener(this);
            _contentAnimatorShow.StartOffset = ShowAnimationOffset;

            // Mirror of the show animation: it slides down by 20% of the view's height and fades
            // out, over 50 ms.
            var translateAnimationHide = new TranslateAnimation(Dimension.RelativeToSelf, 0f, Dimension.RelativeToSelf, 0f, Dimension.RelativeToSelf, 0f, Dimension.RelativeToSelf, 0.2f)
            {
                Interpolator = new AccelerateInterpolator(),
                Duration = TranslateAnimationDurationHide
            };
            var alphaAnimationHide = new AlphaAnimation(1f, 0f)
            {
                Interpolator = new AccelerateInterpolator(),
                Duration = AlphaAnimationDurationHide
            };

            _contentAnimatorHide.AddAnimation(translateAnimationHide);
            _contentAnimatorHide.AddAnimation(alphaAnimationHide);
            // Both sets report to this fragment's OnAnimationStart and OnAnimationEnd, which keep
            // the wrapper's visibility in step.
            _contentAnimatorHide.SetAnimationListener(this);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = inflater.Inflate(Resource.Layout.Authorization_Authorization, container, false);
            _accountSettings = AccountSettings.GetInstance(Activity);

            InitControls(rootView);
            PrepareScreen();

            return rootView;
        }

        public override void OnDestroyView()
        {            
            base.OnDestroyView();
            NotificationToast.StopShowing();
        }

        private void PrepareScreen()
        {
            // Both branches show the login field and hide the username label. Only an initialized,
            // registered account also pre-fills the field with the stored email.
            if (_accountSettings.IsUserPreferencesInitialized && _accountSettings.Registered)
            {
                _loginField.Visibility = ViewStates.Visible;
                _loginField.Text = _accountSettings.Email;

                _usernameLabel.Visibility = ViewStates.Gone;
            }
            else
            {
                _loginField.Visibility = ViewStates.Visible;
                _usernameLabel.Visibility = ViewStates.Gone;
            }
        }

        private void InitControls(View rootView)
        {
            _rootView = rootView;

            _logo = _rootView.FindViewById<GlowingImageView>(Resource.Id.logo);
            _contentWrapper = _rootView.FindViewById<RelativeLayout>(Resource.Id.content_wrapper);

            _loginField = _rootView.FindViewById<EditText>(Resource.Id.login_field);
            _passwordField = _rootView.FindViewById<EditText>(Resource.Id.password_field);
            _usernameLabel = _rootView.FindViewById<TextView>(Resource.Id.username_label);
            _signInBtn = _rootView.FindViewById<Button>(Resource.Id.sign_in_btn);
            _joinBtn = _rootView.FindViewById<Button>(Resource.Id.join_btn);
            _aboutBtn = _rootView.FindViewById<Button>(Resource.Id.about_btn);
            _passwordQst = _rootView.FindViewById<ImageView>(Resource.Id.passwordQst);

            _signInBtn.SetOnClickListener(this);
            _joinBtn.SetOnClickListener(this);
            _aboutBtn.SetOnClickListener(this);
            _passwordQst.SetOnClickListener(this);
            // The logo's Top and Bottom are zero until layout, so the translation target is
            // computed in OnGlobalLayout.
            _logo.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            // The PIN panel hands the entered PIN to OnPinReady.
            _pinController = new PinController(_rootView.FindViewById(Resource.Id.pinRequest), OnPinReady);
        }

	    public void OnGlobalLayout()
	    {
	        // Unregistering at once makes the measurement and intro scheduling run only for the
	        // first layout pass.
	        _logo.ViewTreeObserver.RemoveGlobalOnLayoutListener(this);
	        _logger.D("OnGlobalLayout: _logo.Top=" + _logo.Top);

	        // In portrait the logo rises until its top sits _topOffset px below the parent's top;
	        // for example, Top 400 and offset 40 give -360. In landscape it rises by its full
	        // Bottom, so it ends just above the parent's top edge.
	        _logoTranslationEnd = EvmeTiaApplication.App.IsInPortraitMode() ? -_logo.Top + _topOffset : -_logo.Bottom;
            if (!AuthorizationActivity._isApearAnimationShown)
            {
                // The first appearance waits 2 seconds before the intro animation; later views set
                // the final position directly.
                HandlerPool.Instance.GetHandler(HandlerPool.Type.UI).PostDelayed(DoFirstAnimation, 2000);
            }
            else
            {
                _logo.TranslationY = _logoTranslationEnd;
            }
	    }

        public override void OnStart()
        {
            base.OnStart();

            // Returning to a screen that has already played its intro shows the form and puts the
            // logo at its end position without animating.
            if (AuthorizationActivity._isApearAnimationShown)
            {
                UpdateAnimatedViewPosition();
            }
        }

        /// <summary>
        /// Returns true when the back press was used to close the visible PIN panel, which also
        /// replays the intro so the form returns. Returns false so the caller can apply its default
        /// back handling.
        /// </summary>
        public bool HandleBackPressed()
        {
            if (_pinController.IsVisibile)
            {
                _pinController.SetVisibility(false);
                HandlerPool.Instance.GetHandler(HandlerPool.Type.UI).Post(DoFirstAnimation);
                return true;
            }

            return false;
        }

        private void UpdateAnimatedViewPosition()
        {
            if (AuthorizationActivity._isApearAnimationShown)
            {
                _contentWrapper.Visibility = ViewStates.Visible;
                _logo.TranslationY = _logoTranslationEnd;
            }
        }

        private void DoSignIn()
        {
            EvmeTiaApplication.App.HideKeyboard(_loginField);

            // The form is animated away at once, before the sign-in result is known; each failure
            // path posts DoFirstAnimation to bring it back.
            HandlerPool.Instance.GetHandler(HandlerPool.Type.UI).Post(DoSecondAnimation);

            // If stored container info exists for the typed text, that value becomes the login;
            // otherwise the typed text is used unchanged.
            _login = string.IsNullOrEmpty(EvmeTiaApplication.App.AccountSettings.GetUserContainerInfo(_loginField.Text))
                ? _loginField.Text
                : EvmeTiaApplication.App.AccountSettings.GetUserContainerInfo(_loginField.Text);

            var containerInfo = FileUtils.GetContainerInfo(_login);
            // With no container file for this login, the PIN path is used and SignInOnNewDevice creates the
            // container.
            if (!containerInfo.Exists) // First login
            {
                _pinController.SetVisibility(true);
            }
            else // Use common login with pin request
            {
                _authListener.DoWorkAction(() =>
                {
                    try
                    {
                        // Only the first item of the returned tuple, the UserInfo, is kept.
                        var res = EvmeTiaApplication.App.Core.Account.SignInWithContainer(_login, _passwordField.Text, containerInfo, EvmeTiaApplication.App.DeviceInfo, EvmeTiaApplication.App.CreateDatabase);
                        _response = res.Item1;
                        // The returned container is encrypted with the device id and written
                        // according to the container config info before the credentials are
                        // stored.
                        EvmeTiaApplication.App.Core.Account.EncryptContainerAndWriteByConfig(EvmeTiaApplication.App.GetDeviceId(), FileUtils.GetContainerConfigInfo(), _response.Container);
	                    StoreUserCredentials(_response);

                        // Completion is posted to the UI handler because it drives the host
                        // activity.
                        HandlerPool.Instance.GetHandler(HandlerPool.Type.UI).Post(() => OnSignInFinished(_login, _passwordField.Text));
                    }
	                catch (Exception ex)
	                {
		                System.Console.WriteLine(ex.Message + ": " + ex.StackTrace);

                        var errorMessage = ErrorMessageConverter.GetMessage(ex, EvmeTiaApplication.App);
	                    // The form comes back first. The error is reported 500 ms later, after the
	                    // 200 ms intro animation has had time to finish.
	                    HandlerPool.Instance.GetHandler(HandlerPool.Type.UI).Post(DoFirstAnimation);
                        HandlerPool.Instance.GetHandler(HandlerPool.Type.UI).PostDelayed(()
                            => _authListener.OnAuthorizationError(errorMessage), 500);
	                }
	            });
            }
        }

        public void OnPinReady(string pin)
        {
            _pinController.SetVisibility(false);
            // The PIN text must parse as an int, and leading zeros are lost: "0123" becomes 123.
            SignInWithPin(int.Parse(pin));
        }

        public void OnPinDialogCanceled()
        {
            // Cancelling the PIN dialog restores the login form, which DoSignIn had animated away.
            HandlerPool.Instance.GetHandler(HandlerPool.Type.UI).Post(DoFirstAnimation);
        }

        private void SignInWithPin(int pin)
        {
            _authListener.DoWorkAction(() =>
            {
                try
                {
                    // The PIN path uses the typed login as it is, without the container-info
                    // lookup used in DoSignIn.
                    _login = _loginField.Text;

                    // The container info is looked up for the typed login and passed to
                    // SignInOnNewDevice together with the PIN.
                    _response = EvmeTiaApplication.App.Core.Account.SignInOnNewDevice(
                        _login,
                        _passwordField.Text,
                        pin,
                        EvmeTiaApplication.App.DeviceInfo,
                        EvmeTiaApplication.App.CreateDatabase,
                        FileUtils.GetContainerInfo(_login));

                    EvmeTiaApplication.App.Core.Account.EncryptContainerAndWriteByConfig(EvmeTiaApplication.App.GetDeviceId(), FileUtils.GetContainerConfigInfo(), _response.Container);
                    StoreUserCredentials(_response);

                    HandlerPool.Instance.GetHandler(HandlerPool.Type.UI).Post(() => OnSignInFinished(_login, _passwordField.Text));                   
                }
                catch (Exception ex)
                {
                    _logger.D(ex.Message + ": " + ex.StackTrace);
                    var errorMessage = ErrorMessageConverter.GetMessage(ex,EvmeTiaApplication.App);
                    HandlerPool.Instance.GetHandler(HandlerPool.Type.UI).Post(DoFirstAnimation);
                    HandlerPool.Instance.GetHandler(HandlerPool.Type.UI).PostDelayed(()
                        => _authListener.OnAuthorizationError(errorMessage), 500);
                }
            });
        }

        void OnSignInFinished(string login, string password)
        {
            // Later calls return here, so a second success cannot report completion twice.
            if (_isLocked)
            {
                return;
            }

            _isLocked = true;
            _authListener.OnAuthorizationFinished();
        }

        private void StoreUserCredentials(UserInfo resp)
        {
            _logger.D("UserId = " + resp.Profile.UserId);
            _accountSettings.StoreUserCredentials(resp);

            // If the user signed in with the profile name, the email is recorded as the other
            // identifier; otherwise the name is. For example, signing in as "alex" stores the
            // email, and signing in with the email stores "alex".
            var userData = _login.Equals(resp.Profile.Name) ? resp.Profile.Email : resp.Profile.Name;
            // The pair is stored only when no container info exists yet, so the first stored pair
            // is kept.
            if (string.IsNullOrEmpty(_accountSettings.GetUserContainerInfo()))
            {
                _accountSettings.StoreUserContainerInfo(userData, _login);
            }
        }

        private void DoJoin()
        {
            ((AuthorizationActivity)Activity).ShowRegistrationFragment();
        }

        private void DoRestorePassword()
        {
            ((AuthorizationActivity)Activity).ShowRestorePasswordFragment(_loginField.Text);
        }

        void View.IOnClickListener.OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.sign_in_btn:
                    // Sign-in starts only when both fields are filled.
                    if (CheckFields())
                    {
                        DoSignIn();
                    }
                    break;
                case Resource.Id.join_btn:
                    DoJoin();
                    break;
                case Resource.Id.about_btn:
                    StartActivity(new Intent(Intent.ActionView,
                        Android.Net.Uri.Parse("http://product.example")));
                    break;
                case Resource.Id.passwordQst:
                    DoRestorePassword();
                    break;
            }
        }

        private bool CheckFields()
        {
            // Fields are checked in order, and only one dialog appears: the message for the first
            // empty field.
            if (string.IsNullOrEmpty(_loginField.Text))
            {
                new MaterialCompatBuilder(Activity)
                    .SetTitle(GetString(Resource.String.something_wrong))
                    .SetMessage(GetString(Resource.String.enable_enter_data))
                    .SetPositiveButton(GetString(Resource.String.dialog_ok), (dialog, which) => dialog.Dismiss())
                    .Create().Show();

                return false;
            }

            if (string.IsNullOrEmpty(_passwordField.Text))
            {
                new MaterialCompatBuilder(Activity)
                    .SetTitle(GetString(Resource.String.something_wrong))
                    .SetMessage(GetString(Resource.String.enable_enter_password))
                    .SetPositiveButton(GetString(Resource.String.dialog_ok), (dialog, which) => dialog.Dismiss())
                    .Create().Show();

                return false;
            }

            return true;
        }

        private void DoFirstAnimation()
        {
            _logo.StopGlowing();

            // Portrait and landscape each read their own constant.
            _duration = EvmeTiaApplication.App.IsInPortraitMode() ? LogoAnimationDuration : LogoAnimationDurationLandscape;

            var logoAnimator = (ObjectAnimator.OfFloat(_logo, "translationY", _logoTranslationEnd)).SetDuration(_duration);

            _contentWrapper.Visibility = ViewStates.Visible;
            // The wrapper starts one logo-travel below its place, half transparent; for a -360
            // target it starts 360 px lower.
            _contentWrapper.TranslationY = System.Math.Abs(_logoTranslationEnd);
            _contentWrapper.Alpha = 0.5f;
            var contentAnimatorTranslation = (ObjectAnimator.OfFloat(_contentWrapper, "translationY", 0)).SetDuration(_duration);
            // Alpha finishes 150 ms before the motion; with 200 ms that is 50 ms.
            var contentAnimatorAlpha = (ObjectAnimator.OfFloat(_contentWrapper, "alpha", 1)).SetDuration(_duration - 150);

            var commonAnimator = new AnimatorSet();
            commonAnimator.SetInterpolator(new Android.Views.Animations.LinearInterpolator());
            commonAnimator.PlayTogether(logoAnimator, contentAnimatorTranslation, contentAnimatorAlpha);
            commonAnimator.Start();
            commonAnimator.AnimationEnd += (sender, args) =>
            {
                // Recording the shown state makes OnGlobalLayout and OnStart skip the intro later.
                AuthorizationActivity._isApearAnimationShown = true;
            };
        }

        private void DoSecondAnimation()
        {
            // The logo moves from its raised position (non-zero) back to 0. If it is still at 0,
            // it moves down by the travel distance instead, for example to +360.
            var logoAnimator = _logo.Animate().TranslationY(_logo.TranslationY == 0 ? System.Math.Abs(_logoTranslationEnd) : 0).SetDuration(_duration);
            // The form slides down by the same distance as the logo's travel and fades fully out.
            var contentAnimator = _contentWrapper.Animate().TranslationY(System.Math.Abs(_logoTranslationEnd)).Alpha(0).SetDuration(_duration);
            var commonAnimator = new AnimatorSet();
            commonAnimator.SetInterpolator(new Android.Views.Animations.LinearInterpolator());
            var logoPropertyValuesHolder = ObjectAnimator.OfPropertyValuesHolder(logoAnimator);
            var contentPropertyValuesHolder = ObjectAnimator.OfPropertyValuesHolder(contentAnimator);
            commonAnimator.PlayTogether(logoPropertyValuesHolder, contentPropertyValuesHolder);
            commonAnimator.Start();
            commonAnimator.AnimationEnd += (sender, args) =>
            {
                _logo.Visibility = ViewStates.Visible;
                // Once the form is hidden, the logo glows again while sign-in or PIN entry is in
                // progress.
                _logo.StartGlowing();
            };
        }

        public void OnAnimationEnd(Animation animation)
        {
            _contentWrapper.ClearAnimation();
            // After the show animation (count 1) the wrapper stays visible and the intro is
            // recorded as shown; after any other animation it is removed from the layout.
            _contentWrapper.Visibility = _currentAnimNumber == 1 ? ViewStates.Visible : ViewStates.Gone;

            if (_currentAnimNumber == 1)
            {
                AuthorizationActivity._isApearAnimationShown = true;
            }
        }

        public void OnAnimationRepeat(Animation animation)
        {
        }

        public void OnAnimationStart(Animation animation)
        {
            // The count stops at 2, so every animation after the second one is treated as a hide.
            if(_currentAnimNumber == 2)
            {
                return;
            }

            _contentWrapper.Visibility = ViewStates.Visible;
            _currentAnimNumber++;
        }
    }
}
