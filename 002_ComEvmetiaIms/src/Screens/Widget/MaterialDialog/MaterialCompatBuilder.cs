using System;
using Android.App;
using Android.Content;
using Android.Views;
using Com.Evmetia.Ims.Screens.Widget.CustomAlertDialog;

namespace Com.Evmetia.Ims.Screens.Widget.MaterialDialog
{
	/// <summary>
	/// AlertDialog.Builder look-alike on the app's dialog layout (EvmeTiaDialogBuilder): every
	/// setter returns this builder, and button and item handlers get the created dialog and the
	/// button or item. A button closes the dialog after its handler, as AlertDialog's buttons do.
	/// </summary>
	public class MaterialCompatBuilder : EvmeTiaDialogBuilder
	{
		private AlertDialog _dialog;

		public MaterialCompatBuilder(Context context) : base(context)
		{
		}

		public new MaterialCompatBuilder SetTitle(int titleId)
		{
			base.SetTitle(titleId);
			return this;
		}

		public MaterialCompatBuilder SetTitle(string title)
		{
			base.SetTitle(new Java.Lang.String(title));
			return this;
		}

		public new MaterialCompatBuilder SetMessage(int messageId)
		{
			base.SetMessage(messageId);
			return this;
		}

		public MaterialCompatBuilder SetMessage(string message)
		{
			base.SetMessage(new Java.Lang.String(message));
			return this;
		}

		/// <summary>
		/// The view goes into the layout's custom panel, below the message.
		/// </summary>
		public new MaterialCompatBuilder SetView(View view)
		{
			SetCustomView(view);
			return this;
		}

		public new MaterialCompatBuilder SetCancelable(bool cancelable)
		{
			base.SetCancelable(cancelable);
			return this;
		}

		public MaterialCompatBuilder SetItems(string[] items, Action<IDialogInterface, int> onItemClick)
		{
			base.SetItems(items, (sender, e) => onItemClick((IDialogInterface)sender, e.Which));
			return this;
		}

		public MaterialCompatBuilder SetSingleChoiceItems(int itemsId, int checkedItem, Action<IDialogInterface, int> onItemClick)
		{
			base.SetSingleChoiceItems(itemsId, checkedItem, (sender, e) => onItemClick((IDialogInterface)sender, e.Which));
			return this;
		}

		public MaterialCompatBuilder SetPositiveButton(int textId, Action<IDialogInterface, int> onClick)
		{
			return SetPositiveButton(_context.GetString(textId), onClick);
		}

		public MaterialCompatBuilder SetPositiveButton(string text, Action<IDialogInterface, int> onClick)
		{
			_positiveButtonArgs = (sender, e) => { onClick(_dialog, DialogInterface.ButtonPositive); _dialog.Dismiss(); };
			_positiveBtn.Text = text;
			_buttonsContent.Visibility = ViewStates.Visible;
			_contentDivider.Visibility = ViewStates.Visible;
			_positiveBtn.Visibility = ViewStates.Visible;
			return this;
		}

		public MaterialCompatBuilder SetNegativeButton(int textId, Action<IDialogInterface, int> onClick)
		{
			return SetNegativeButton(_context.GetString(textId), onClick);
		}

		public MaterialCompatBuilder SetNegativeButton(string text, Action<IDialogInterface, int> onClick)
		{
			_negativeButtonArgs = (sender, e) => { onClick(_dialog, DialogInterface.ButtonNegative); _dialog.Dismiss(); };
			_negativeBtn.Text = text;
			_buttonsContent.Visibility = ViewStates.Visible;
			_negativeBtn.Visibility = ViewStates.Visible;
			_buttonsDivider.Visibility = ViewStates.Visible;
			return this;
		}

		/// <summary>
		/// Empty title and message panels are hidden, as the base Show does; the dialog is kept for
		/// the button handlers.
		/// </summary>
		public override AlertDialog Create()
		{
			if (string.IsNullOrEmpty(_title.Text))
			{
				_dialogView.FindViewById(Resource.Id.topPanel).Visibility = ViewStates.Gone;
			}
			if (string.IsNullOrEmpty(_message.Text))
			{
				_dialogView.FindViewById(Resource.Id.messagePanel).Visibility = ViewStates.Gone;
			}
			_dialog = base.Create();
			return _dialog;
		}
	}
}
