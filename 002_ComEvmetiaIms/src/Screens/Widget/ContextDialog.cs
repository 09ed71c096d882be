/*
 * Shows a dimmed, cancelable popup menu built from a layout resource, to which callers add text
 * rows identified by a string tag. Tapping a row dismisses the dialog and passes that row's tag,
 * with whatever view was set as ActionView, to the callback given to the constructor. While the
 * dialog is shown it listens for the application's configuration change event and reapplies the
 * side margins of the menu root. Cancel and dismiss unsubscribe it again.
 */
namespace Com.Evmetia.Ims.Screens.Widget
{
    using System;
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.OS;
    using Android.Text;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using Com.Evmetia.Ims.Utilities;

    public class ContextDialog : Java.Lang.Object, View.IOnClickListener
    {
        private const string SEPARATOR_POSTFIX = "_separator";
        private Context _context;
        private Dialog _dialog;
        private ViewGroup _root;
        private View _actionView;
        private TextView _headerView;
        private LinearLayout _content;

        /// <summary>
        /// Called with the clicked row's tag and ActionView; when null, a click only dismisses the
        /// dialog.
        /// </summary>
        private ContextMenuItemClicked _onItemClicked;

        /// <summary>
        /// Not used for layout here; it is only handed back to the callback when a row is clicked.
        /// </summary>
        public View ActionView
        {
            get
            {
                return _actionView;
            }
            set
            {
                _actionView = value;
            }
        }

        /// <summary>
        /// Reads and writes the header TextView of the current dialog's layout.
        /// </summary>
        public string HeaderText
        {
            get
            {
                return _headerView.Text;
            }
            set
            {
                _headerView.Text = value;
            }
        }


        public delegate void ContextMenuItemClicked(string tag, View view);
        
        public ContextDialog(Context context, ContextMenuItemClicked callback) : base()
        {
            _context = context;
            _onItemClicked = callback;
            InitDialog();
        }

        void InitDialog()
        {
            _dialog = new Dialog(_context, Android.Resource.Style.ThemeTranslucentNoTitleBar);
            // Subscribing on show and unsubscribing on cancel and dismiss ties the application
            // event handler to the time the dialog is visible.
            _dialog.CancelEvent += (sender, e) => { EvmeTiaApplication.App.ConfigurationChange -= OnConfigurationChanged; };
            _dialog.DismissEvent += (sender, e) => EvmeTiaApplication.App.ConfigurationChange -= OnConfigurationChanged;
            _dialog.ShowEvent += (sender, e) => EvmeTiaApplication.App.ConfigurationChange += OnConfigurationChanged;
            var attrs = _dialog.Window.Attributes;
            attrs.DimAmount = 0.5f; // te amount you need
            _dialog.Window.AddFlags(WindowManagerFlags.DimBehind);
            _dialog.SetCancelable(true);
            _dialog.SetContentView(Resource.Layout.stats_context_menu);
            _root = _dialog.FindViewById<ViewGroup>(Resource.Id.contextMenuRoot);
            _content = _dialog.FindViewById<LinearLayout> (Resource.Id.context_menu_content);
            _headerView = _dialog.FindViewById<TextView> (Resource.Id.context_menu_header);
        }

        /// <summary>
        /// Repeats the window and content setup of InitDialog on a new Dialog and refreshes
        /// _content and _headerView. It does not hook the show, cancel and dismiss events or look
        /// up _root.
        /// </summary>
        void RecreateDialog()
        {
            _dialog = new Dialog(_context, Android.Resource.Style.ThemeTranslucentNoTitleBar);
            var attrs = _dialog.Window.Attributes;
            attrs.DimAmount = 0.5f; // te amount you need
            _dialog.Window.AddFlags(WindowManagerFlags.DimBehind);
            _dialog.SetCancelable(true);
            _dialog.SetContentView(Resource.Layout.stats_context_menu);
            _content = _dialog.FindViewById<LinearLayout>(Resource.Id.context_menu_content);
            _headerView = _dialog.FindViewById<TextView>(Resource.Id.context_menu_header);
        }

        public void ShowDialog()
        {
            if (_dialog != null)
            {
                // A dialog already showing goes through dismiss and then show, so its event
                // subscription is released before being taken again, and the margins are set
                // before it appears.
                DismissDialog();
                OnConfigurationChanged();
                _dialog.Show();
            }
        }

        void OnConfigurationChanged()
        {
            // Both side margins get the same dimension resource; the cast requires the root to
            // carry FrameLayout parameters.
            var layoutParams = (FrameLayout.LayoutParams)_root.LayoutParameters;
            var deltaMargin = _context.Resources.GetDimensionPixelSize(Resource.Dimension.action_menu_item_widht);
            layoutParams.LeftMargin = deltaMargin;
            layoutParams.RightMargin = deltaMargin;
        }

        public void AddDialogItem(string tag, string description)
        {
            // Every row, the first included, is preceded by a separator, so the content starts
            // with a separator.
            _content.AddView(CreateSeparator());
            _content.AddView(GreateMenuItem(tag, description));
        }

        public TextView GetItemByTag(string tag)
        {
            // Finds the row added with this tag. It returns null when none matches, and the cast
            // fails if a view that is not a TextView carries the tag.
            return (TextView)_content.FindViewWithTag(tag);
        }

        TextView GreateMenuItem(string tag, string description)
        {
            var resultView = new TextView(_context);
            resultView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            resultView.SetMaxLines(1);
            resultView.Ellipsize = TextUtils.TruncateAt.End;
            resultView.SetPadding(ImageUtils.GetPixelsFromDips(10), ImageUtils.GetPixelsFromDips(15),ImageUtils.GetPixelsFromDips(10), ImageUtils.GetPixelsFromDips(15));
            resultView.SetTextSize(ComplexUnitType.Sp, 16f);
            // State lists are matched in order and the empty one matches anything, so pressed or
            // focused rows show white and all others show pressed_orange.
            int[][] colorStates = new int[][]{ new int[]{Android.Resource.Attribute.StatePressed},new int[]{Android.Resource.Attribute.StateFocused},new int[]{}};
            var states = new Android.Content.Res.ColorStateList(colorStates, new int[]{(int)Color.White, (int)Color.White,(int)_context.Resources.GetColor(Resource.Color.pressed_orange)});
            resultView.SetTextColor(states);
            resultView.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
            resultView.SetBackgroundResource(Resource.Drawable.context_menu_item);
            resultView.Text = description;
            resultView.Tag = tag;
            resultView.Clickable = true;
            resultView.SetOnClickListener(this);
            return resultView;
        }

        View CreateSeparator()
        {
            var view = new View(_context);
            view.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent,2);
            view.SetBackgroundResource(Resource.Color.lightblue);
            return view;
        }

        public void DismissDialog()
        {
            if (_dialog != null && _dialog.IsShowing)
                _dialog.Dismiss();
        }

        #region IOnClickListener implementation
        void View.IOnClickListener.OnClick(Android.Views.View v)
        {
            // The dialog closes before the callback runs, and the tag set when the row was created
            // tells the callback which row was chosen.
            DismissDialog();
            if (_onItemClicked != null)
                _onItemClicked((string)v.Tag, _actionView);
        }

        #endregion

    }
}
