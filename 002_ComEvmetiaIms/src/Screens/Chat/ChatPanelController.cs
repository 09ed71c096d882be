/*
 * Drives the chat composer bar: a text field, a send button, a menu toggle and a slide-in action
 * panel with file, call, add, voice and photo buttons. Clicks and text changes are turned into
 * events such as SendButtonClick, EditButtonClick, TypingEvent and KeyboardStateChanged, which
 * owners subscribe to. _panelState switches the send button between sending new text and
 * submitting an edit of an existing message. Keyboard visibility comes from the
 * SoftInputController subscribed in the constructor, so OnDestroy must run to drop that
 * subscription. On tablets, OnFragmentPaused and OnFragmentResumed block and restore focus and
 * input on the composer.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.OS;
using Android.Text;
using Android.Views.Animations;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Widget.SoftInput;
using Com.Evmetia.Ims.Utilities;
using Com.Evmetia.Ims.Utilities.LoggerUtils;
using LordaNix.Dto;

namespace Com.Evmetia.Ims.Screens.Chat
{
    using Animation = Android.Views.Animations.Animation;

    public class ChatPanelController : Java.Lang.Object, View.IOnClickListener, ISoftInputStateListener, ITextWatcher, INoCopySpan
    {
        public enum PanelState
        {
            Normal = 1,
            Edit = 2,
            Quote = 3
        }

        /// <summary>
        /// Bundle key under which unsent composer text survives recreation.
        /// </summary>
        private const string EnteredInputExtra = "EnteredInputExtra";

        private readonly int defaultMenuHeightPortrait = ImageUtils.GetPixelsFromDips(200);
        private readonly int defaultMenuHeightLandscape = ImageUtils.GetPixelsFromDips(150);

        private EvmeTiaLogger _logger;
        private readonly SoftInputController _softInputController;

        /// <summary>
        /// Last keyboard state reported by the soft input controller. It is used to drop repeated
        /// reports and to decide whether AddToChat must wait for the keyboard to close.
        /// </summary>
        private bool _isKeyboardOpened = false;
        /// <summary>
        /// Input type the field had at setup; resume restores it after pause sets it to none.
        /// </summary>
        private InputTypes _composerInputType;

        private ViewGroup _composerContent;
        private ImageButton _menuButton;
        private ImageButton _sendMessageButton;
        private EditText _chatComposerField;

        private View _actionContent;
        private View _fileBtn;
        private View _callBtn;
        private View _addBtn;
        private View _voiceBtn;
        private View _photoBtn;

        public bool IsInEditMode { get { return _panelState == PanelState.Edit; } }

        /// <summary>
        /// While true, keyboard changes are still recorded but KeyboardStateChanged is not raised.
        /// </summary>
        private bool _isFragmentPaused = false;
        /// <summary>
        /// Set by ClearEditor so that emptying the field in code is not reported as the user
        /// stopping typing. OnTextChanged resets it once the field is empty.
        /// </summary>
        private bool _messageSendFlag = false;
        /// <summary>
        /// Normal sends new text; Edit submits changed text for _editedMessageId.
        /// </summary>
        private PanelState _panelState = PanelState.Normal;

        private Animation _slideInAnimation;
        private Animation _slideOutAnimation;

        /// <summary>
        /// -1 and an empty string mean no message is being edited; SetEditMode refuses those
        /// values.
        /// </summary>
        private int _editedMessageId = -1;
        private string _editedMessage = "";

        /**
         * Invoke when click on send message button for each regular mode.
         */
        public event Action<string> SendButtonClick = delegate { };

        /**
         * Invoke when click on edit message button for edit mode.
         */
        public event Action<int, string> EditButtonClick = delegate { };

        /// <summary>
        /// Each event starts with an empty delegate, so it can be raised without a null check even
        /// when nobody subscribed.
        /// </summary>
        public event Action SendFile = delegate { };

        public event Action AddToChat = delegate { };

        public event Action Call = delegate { };

        public event Action Voice = delegate { };

        public event Action Photo = delegate { };

        public event Action<TypingMessage.IsTypingType> TypingEvent = delegate { };

        /// <summary>
        /// Raised only on a real or forced keyboard change while the fragment is not paused.
        /// </summary>
        public event Action<bool> KeyboardStateChanged = delegate { };
        private readonly IChatViewHolderCallback _chatViewHolderCallback;

        /// <summary>
        /// Subscribing here makes the soft input controller hold a reference to this object until
        /// OnDestroy unsubscribes.
        /// </summary>
        public ChatPanelController(Activity activity, View container, SoftInputController controller, IChatViewHolderCallback chatViewHolderCallback, Bundle savedInstanceState)
        {
            _chatViewHolderCallback = chatViewHolderCallback;
            this._softInputController = controller;
            this._softInputController.SoftInputStateChanged += OnSoftInputStateChanged;
            this._logger = EvmetiaLoggerFactory.CreateLogger("ChatPanelController");
            InitContent(activity, container, savedInstanceState);
        }

        private void InitContent(Activity activity, View container, Bundle savedInstanceState)
        {
            _composerContent = container.FindViewById<ViewGroup>(Resource.Id.composerContent);
            // Phones set focusability once here; tablets switch it on each pause and resume
            // instead.
            if (!EvmeTiaApplication.App.IsTablet)
            {
                _composerContent.DescendantFocusability = DescendantFocusability.AfterDescendants;
            }

            _menuButton = _composerContent.FindViewById<ImageButton>(Resource.Id.showMenu);
            _menuButton.SetOnClickListener(this);

            _sendMessageButton = _composerContent.FindViewById<ImageButton>(Resource.Id.sendMessage);
            _sendMessageButton.SetOnClickListener(this);

            _chatComposerField = _composerContent.FindViewById<EditText>(Resource.Id.composerField);
            // Restores text written by OnSaveInstanceState.
            if (savedInstanceState != null && savedInstanceState.ContainsKey(EnteredInputExtra))
            {
                _chatComposerField.Text = savedInstanceState.GetString(EnteredInputExtra);
            }
            int horizontalPadding = ImageUtils.GetPixelsFromDips(6);
            int verticalPadding = ImageUtils.GetPixelsFromDips(3);
            _chatComposerField.SetPadding(horizontalPadding, verticalPadding, horizontalPadding, verticalPadding);
            // Registering as watcher routes every text change, including ones made in code,
            // through OnTextChanged.
            _chatComposerField.AddTextChangedListener(this);

            _composerInputType = _chatComposerField.InputType;

            _actionContent = container.FindViewById(Resource.Id.actionContent);
            _slideInAnimation = AnimationUtils.MakeInChildBottomAnimation(container.Context);
            _slideInAnimation.Duration = 150;
            _slideOutAnimation = AnimationUtils.LoadAnimation(container.Context, Resource.Animation.grow_out_animation);
            _slideOutAnimation.Duration = 150;
            // An animated hide only sets Gone here, when the slide-out finishes.
            _slideOutAnimation.AnimationEnd += OnActionPanelHided;

            _fileBtn = _actionContent.FindViewById(Resource.Id.dpFileBtn);
            _fileBtn.SetOnClickListener(this);
            _callBtn = _actionContent.FindViewById(Resource.Id.dpCallBtn);
            _callBtn.SetOnClickListener(this);
            _addBtn = _actionContent.FindViewById(Resource.Id.dpAddBtn);
            _addBtn.SetOnClickListener(this);
            _voiceBtn = _actionContent.FindViewById(Resource.Id.dpVoiceBtn);
            _voiceBtn.SetOnClickListener(this);
            _photoBtn = _actionContent.FindViewById(Resource.Id.dpPhotoBtn);
            // The photo button and its separator are shown only when the device has a back or
            // front camera.
            if (activity.PackageManager.HasSystemFeature(PackageManager.FeatureCamera) ||
                activity.PackageManager.HasSystemFeature(PackageManager.FeatureCameraFront))
            {
                _photoBtn.SetOnClickListener(this);
            }
            else
            {
                _photoBtn.Visibility = ViewStates.Gone;
                _actionContent.FindViewById(Resource.Id.dpSeparateBtn).Visibility = ViewStates.Gone;
            }
        }

        public void OnSaveInstanceState(Bundle outState)
        {
            // Empty text is not saved, so a recreated field keeps its layout default.
            if (_chatComposerField != null && !string.IsNullOrEmpty(_chatComposerField.Text))
            {
                outState.PutString(EnteredInputExtra, _chatComposerField.Text);
            }
        }

        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.sendMessage)
            {
                _logger.D("SendButtonClick: _messageSendFlag=" + _messageSendFlag + " _panelstate=" + _panelState);
                // In Normal mode, text that is whitespace only is not sent, but text that passes
                // is sent untrimmed, and the field is cleared either way.
                if (_panelState == PanelState.Normal)
                {
                    String msgText = _chatComposerField.Text;
                    if (!String.IsNullOrEmpty(msgText.Trim()))
                    {
                        SendButtonClick(_chatComposerField.Text);
                    }
                    ClearEditor();
                }
                else
                {
                    // Unchanged text leaves edit mode without raising an event. Changed text
                    // raises EditButtonClick but keeps _panelState at Edit until SetNormalMode is
                    // called elsewhere.
                    if (_editedMessage.Equals(_chatComposerField.Text))
                    {
                        SetNormalMode();
                    }
                    else
                    {
                        EditButtonClick(_editedMessageId, _chatComposerField.Text);
                    }
                    ClearEditor();
                }
            }
            else if (v.Id == Resource.Id.showMenu)
            {
                ChangeActionPanelVisibility();
            }
            else if (v.Id == Resource.Id.dpFileBtn)
            {
                HideActionPanel(false);
                SendFile();
            }
            else if (v.Id == Resource.Id.dpAddBtn)
            {
                HideActionPanel(false);
                // With the keyboard open, AddToChat runs only after the next KeyboardStateChanged
                // is raised.
                if (_isKeyboardOpened)
                {
                    // We need to dismiss keyboard before creating new chat.
                    // Its a hack to do that when keyboard is closed.
                    Action<bool> keyboardAction = null;
                    // keyboardAction is declared first so the lambda can unsubscribe itself,
                    // making AddToChat run once.
                    keyboardAction = obj =>
                    {
                        KeyboardStateChanged -= keyboardAction;
                        AddToChat();
                    };
                    KeyboardStateChanged += keyboardAction;
                    HideKeyboard();
                }
                else
                {
                    AddToChat();
                }
            }
            else if (v.Id == Resource.Id.dpCallBtn)
            {
                HideActionPanel(false);
                Call();
            }
            else if (v.Id == Resource.Id.dpVoiceBtn)
            {
                HideActionPanel(false);
                Voice();
            }
            else if (v.Id == Resource.Id.dpPhotoBtn)
            {
                HideActionPanel(false);
                Photo();
            }
        }

        public void ClearEditor()
        {
            // The flag must be set before the text changes, because the resulting OnTextChanged
            // reads it.
            _messageSendFlag = true;
            _chatComposerField.Text = String.Empty;
        }

        public void HideKeyboard()
        {
            EvmeTiaApplication.App.HideKeyboard(_chatComposerField);
        }

        public void ShowKeyboard()
        {
            EvmeTiaApplication.App.ShowKeyboard(_chatComposerField);
        }

        private void ChangeActionPanelVisibility()
        {
            if (_actionContent.Visibility == ViewStates.Visible)
            {
                HideActionPanel();
            }
            else
            {
                ShowActionPanel();
            }
        }

        /**
         * Hide hidden menu of actions if nessesary. And return state changes flag;
         */
        public bool HideActionPanel(bool withAnimation = true)
        {
            // Returns false if the panel is already Gone. With animation, the panel stays Visible
            // until OnActionPanelHided runs, so a repeated call meanwhile restarts the slide-out.
            // The menu icon changes at once.
            if (_actionContent.Visibility == ViewStates.Gone)
            {
                return false;
            }

            if (withAnimation)
            {
                _actionContent.StartAnimation(_slideOutAnimation);
            }
            else
            {
                _actionContent.Visibility = ViewStates.Gone;
            }

            _menuButton.SetImageResource(Resource.Drawable.show_menu_btn);
            return true;
        }

        private void OnActionPanelHided(object sender, Animation.AnimationEndEventArgs e)
        {
            // The finished animation is cleared before the view is hidden.
            _actionContent.ClearAnimation();
            _actionContent.Visibility = ViewStates.Gone;
        }

        /**
         * Show hidden menu of actions if nessesary. And return state changes flag;
         */
        public bool ShowActionPanel()
        {
            if (_actionContent.Visibility == ViewStates.Visible)
            {
                return false;
            }

            // The panel is made Visible before the slide-in starts, so the animation has a shown
            // view to run on.
            _actionContent.Visibility = ViewStates.Visible;
            _actionContent.StartAnimation(_slideInAnimation);

            _menuButton.SetImageResource(Resource.Drawable.hide_menu_btn);
            return true;
        }

        /**
         * @return true if was change state else false
         */
        public bool HandlePanelIfNeeded()
        {
            // Leaves edit mode and hides the action panel, returning true if either changed.
            bool isEditMode = false;
            if (_panelState == PanelState.Edit)
            {
                isEditMode = true;
                SetNormalMode();
            }

            // HideActionPanel comes first in the || so it runs even when edit mode was left; the
            // reverse order would short-circuit past it.
            return HideActionPanel() || isEditMode;
        }

        public void SetEditMode(int messageId, string message)
        {
            _logger.D("SetEditMode: messageId=" + messageId + " message=" + message);
            // An empty message or an id of -1 leaves the current mode untouched.
            if (string.IsNullOrEmpty(message) || messageId == -1)
            {
                return;
            }

            _panelState = PanelState.Edit;
            _editedMessageId = messageId;
            _editedMessage = message;

            HideActionPanel();

            // The menu is disabled while editing, and the send button turns into an edit button.
            _menuButton.Enabled = false;
            _sendMessageButton.SetImageResource(Resource.Drawable.ic_edit_btn);
            _chatComposerField.Hint = _chatComposerField.Context.GetString(Resource.String.composer_edit_hint);
            _chatComposerField.Text = message;
            // Puts the caret after the loaded text.
            _chatComposerField.SetSelection(_chatComposerField.Text.Length);
        }

        public void SetNormalMode()
        {
            // Only leaving Edit clears the field, forgets the edited message and notifies the view
            // holder callback. Button, icon and hint are reset in every case.
            if (_panelState == PanelState.Edit)
            {
                ClearEditor();
                _editedMessageId = -1;
                _editedMessage = "";
                _chatViewHolderCallback.OnEditModeDisabled();
            }

            _panelState = PanelState.Normal;
            _menuButton.Enabled = true;
            _sendMessageButton.SetImageResource(Resource.Drawable.ic_send_btn);
            _chatComposerField.Hint = _chatComposerField.Context.GetString(Resource.String.composer_hint);
        }

        public void RequestFocusForComposeField(bool setSelectionToEnd)
        {
            _chatComposerField.RequestFocus();
            if (setSelectionToEnd && _chatComposerField.Text.Length > 0 && _chatComposerField.Text.Length > 0)
            {
                _chatComposerField.SetSelection(_chatComposerField.Text.Length);
            }
        }

        /// <summary>
        /// A report equal to the stored state is dropped unless forse is true. The state is stored
        /// before the pause check, so a change while paused is remembered but not raised.
        /// </summary>
        public void OnSoftInputStateChanged(bool isKeyboardVisible, bool forse)
        {
            if (_isKeyboardOpened == isKeyboardVisible && !forse)
            {
                _logger.D("OnSoftInputStateChanged: Fake stated changed skip");
                return; // just skip this event
            }

            _isKeyboardOpened = isKeyboardVisible;
            _logger.D("OnSoftInputStateChanged: isKeyboardOpened = " + _isKeyboardOpened);
            if (_isFragmentPaused)
            {
                _logger.D("OnSoftInputStateChanged: FragmentPaused return");
                return;
            }

            KeyboardStateChanged(_isKeyboardOpened);
        }

        public void OnFragmentResumed()
        {
            _isFragmentPaused = false;
            if (EvmeTiaApplication.App.IsTablet)
            {
                // Posting defers the change to the view's message queue; the handle check skips it
                // if the view was released first.
                _composerContent.Post(() =>
                {
                    // this post command needs to prevdent NPE when Fragment is destroyed faster than _composerContent.Post is executed
                    if (_composerContent.Handle != IntPtr.Zero)
                    {
                        _composerContent.DescendantFocusability = DescendantFocusability.AfterDescendants;
                    }
                });
                _chatComposerField.InputType = _composerInputType;

                _softInputController.SetAdjustResizeMode();
                OnSoftInputStateChanged(_isKeyboardOpened, false);
            }
        }

        public void OnFragmentPaused()
        {
            _isFragmentPaused = true;
            if (EvmeTiaApplication.App.IsTablet)
            {
                _composerContent.Post(() =>
                {
                    // this post command needs to prevdent NPE when Fragment is destroyed faster than _composerContent.Post is executed
                    if (_composerContent.Handle != IntPtr.Zero)
                    {
                        _composerContent.DescendantFocusability = DescendantFocusability.BlockDescendants;
                    }
                });
                // Input type none keeps the field from taking text input while the tablet fragment
                // is paused.
                _chatComposerField.InputType = InputTypes.Null;
            }
        }

        public void SetVisible(bool visible)
        {
            _composerContent.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }


        public bool IsVisible
        {
            get { return _composerContent.Visibility == ViewStates.Visible; }
        }

        #region ITextWatcher implementation
        public void AfterTextChanged(IEditable s)
        {
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
        }

        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            // Only a length change is reported. Typing one character (before 0, count 1) raises
            // Typing, deleting one (before 1, count 0) raises NotTyping, and an equal-length
            // replacement raises nothing. After ClearEditor, clearing "hi" (before 2, count 0) is
            // suppressed, and the now-empty field resets the flag.
            if (!_messageSendFlag && before != count)
            {
                TypingEvent(before < count ? TypingMessage.IsTypingType.Typing : TypingMessage.IsTypingType.NotTyping);
            }
            if (String.IsNullOrEmpty(s.ToString()))
            {
                _messageSendFlag = false;
            }
        }
        #endregion


        /// <summary>
        /// Undoes the constructor's subscription so the soft input controller no longer calls this
        /// object.
        /// </summary>
        public void OnDestroy()
        {
            if (_softInputController != null)
            {
                _softInputController.SoftInputStateChanged -= OnSoftInputStateChanged;
            }
        }
    }
}
