/*
 * Extends AlertDialog.Builder so that the title, message, icon and two buttons appear in an
 * inflated alert_dialog layout instead of the stock dialog parts. The constructor inflates the
 * layout, sets it as the dialog view and looks up every child view, so each setter works on those
 * views directly and returns this for chaining. SetMessage and the button setters make their
 * panels visible. Show hides the title and message panels that are still empty before building the
 * dialog. Clicks on both buttons come back through OnClick, which calls the stored handlers.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Com.Evmetia.Ims.Screens.Widget.CustomAlertDialog
{
	public abstract class BaseDialogBuilder : Android.App.AlertDialog.Builder, View.IOnClickListener, IJavaObject
	{
		protected readonly Context _context;
		protected readonly View _dialogView;
		protected readonly TextView _title;
		protected readonly ImageView _icon;
		protected readonly TextView _message;

		protected readonly View _titleDivider;
		protected readonly View _contentDivider;
		protected readonly View _buttonsDivider;

		protected readonly Button _positiveBtn;
		protected readonly Button _negativeBtn;
		protected readonly View _buttonsContent;

		protected View _customView;

		protected EventHandler<DialogClickEventArgs> _negativeButtonArgs;
		protected EventHandler<DialogClickEventArgs> _positiveButtonArgs;

		protected BaseDialogBuilder (Context context) : base(context)
		{
			_context = context;
			_dialogView = View.Inflate(_context,Resource.Layout.alert_dialog, null);
			// SetView installs the whole layout as the dialog's content, so the overridden setters
			// below fill its views rather than the builder's own title and message.
			SetView (_dialogView);
			_title = (TextView)_dialogView.FindViewById (Resource.Id.alertTitle);
			_message = (TextView)_dialogView.FindViewById (Resource.Id.message);
			_icon = (ImageView)_dialogView.FindViewById (Resource.Id.icon);
			_titleDivider = _dialogView.FindViewById (Resource.Id.titleDivider);
			_contentDivider = _dialogView.FindViewById (Resource.Id.contentDivider);
			_buttonsDivider = _dialogView.FindViewById (Resource.Id.buttonsDivider);
			_positiveBtn = (Button)_dialogView.FindViewById (Resource.Id.btn_ok);
			_negativeBtn = (Button)_dialogView.FindViewById (Resource.Id.btn_cancel);
			_buttonsContent = _dialogView.FindViewById (Resource.Id.buttonsContent);
			// The builder itself is the click listener for both buttons; OnClick tells them apart
			// by reference.
			_positiveBtn.SetOnClickListener (this);
			_negativeBtn.SetOnClickListener (this);
		}


		public AlertDialog.Builder SetBackgroundColor(int color)
		{
			// The argument is a resource id passed to SetBackgroundResource, not a colour value.
			_dialogView.SetBackgroundResource (color);
			return this;
		}

		public AlertDialog.Builder SetButtonsTextColor(int color)
		{
			// Expects the id of a colour state list resource, which both buttons share.
			_positiveBtn.SetTextColor (Context.Resources.GetColorStateList (color));
			_negativeBtn.SetTextColor (Context.Resources.GetColorStateList (color));
			return this;
		}

		public AlertDialog.Builder SetDividerColor(int color)
		{
			_titleDivider.SetBackgroundResource (color);
			_contentDivider.SetBackgroundResource (color);
			_buttonsDivider.SetBackgroundResource (color);
			return this;
		}


		#region Title
		public override AlertDialog.Builder SetTitle(int titleId)
		{
			_title.SetText (titleId);
			return this;
		}

		public override AlertDialog.Builder SetTitle(Java.Lang.ICharSequence title)
		{
			// ToString keeps only the plain text of the sequence.
			_title.Text = title.ToString ();
			return this;
		}

		public AlertDialog.Builder SetTitleColor(int color)
		{
			_title.SetTextColor (Context.Resources.GetColor (color));
			return this;
		}

		#endregion

		#region Message
		public override AlertDialog.Builder SetMessage(int messageId)
		{
			// The message panel is looked up again on each call and made visible; Show hides it
			// again if the text is still empty.
			_dialogView.FindViewById (Resource.Id.messagePanel).Visibility = ViewStates.Visible;
			_message.SetText (messageId);
			return this;
		}

		public override AlertDialog.Builder SetMessage(Java.Lang.ICharSequence message)
		{
			_dialogView.FindViewById (Resource.Id.messagePanel).Visibility = ViewStates.Visible;
			_message.Text = message.ToString ();
			return this;
		}

		public AlertDialog.Builder SetMessageTextColor(int color)
		{
			_message.SetTextColor (Context.Resources.GetColor (color));
			return this;
		}
		#endregion

		#region Icon
		public override AlertDialog.Builder SetIcon(Drawable icon)
		{
			_icon.SetImageDrawable (icon);
			return this;
		}

		public override AlertDialog.Builder SetIcon(int iconId)
		{
			_icon.SetImageResource (iconId);
			return this;
		}

		#endregion

		public AlertDialog.Builder SetCustomView(int resId, Context context)
		{
			return SetCustomView (View.Inflate (context, resId, null));
		}

		public AlertDialog.Builder SetCustomView (View view)
		{
			_customView = view;
			((ViewGroup)_dialogView.FindViewById (Resource.Id.customPanel)).AddView (_customView);
			return this;
		}

		public View CustomView {
			get {
				return _customView;
			}
		}

		public AlertDialog.Builder SetDialogPositiveButton(int stringId, EventHandler<DialogClickEventArgs> args)
		{
			_positiveButtonArgs = args;
			_positiveBtn.Text = Context.Resources.GetString (stringId);
			// Showing the positive button also reveals the button row and the content divider.
			_buttonsContent.Visibility = ViewStates.Visible;
			_contentDivider.Visibility = ViewStates.Visible;
			_positiveBtn.Visibility = ViewStates.Visible;
			return this;
		}

		public AlertDialog.Builder SetDialogNegativeButton(int stringId, EventHandler<DialogClickEventArgs> args)
		{
			_negativeButtonArgs = args;
			_negativeBtn.Text = Context.Resources.GetString (stringId);
			// Unlike the positive setter, this leaves _buttonsContent and _contentDivider
			// untouched.
			_negativeBtn.Visibility = ViewStates.Visible;
			_buttonsDivider.Visibility = ViewStates.Visible;
			return this;
		}

		public override AlertDialog Show()
		{
			// A title that was never set leaves the text empty, so the whole top panel is
			// collapsed.
			if (string.IsNullOrEmpty (_title.Text)) {
				_dialogView.FindViewById (Resource.Id.topPanel).Visibility = ViewStates.Gone;
			}

			if (string.IsNullOrEmpty(_message.Text)) {
				_dialogView.FindViewById (Resource.Id.messagePanel).Visibility = ViewStates.Gone;
			}
			return base.Show ();
		}

		public void OnClick(View v)
		{
			// Handlers get the builder as sender and null event args; nothing here dismisses the
			// dialog.
			if (v == _positiveBtn && _positiveButtonArgs != null) {
				_positiveButtonArgs.Invoke (this, null);
			} else {
				if (v == _negativeBtn && _negativeButtonArgs != null) {
					_negativeButtonArgs.Invoke (this, null);
				}
			}
		}
	}
}
