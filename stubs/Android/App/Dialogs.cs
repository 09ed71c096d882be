// Part of the stand-in of Mono.Android (host): Android.App.Dialog, AlertDialog (+Builder) and
// ProgressDialog. A shown dialog goes on the host's dialog list, where the console prints it
// (`screen`) and presses its buttons (`dialog N`); `back` cancels a cancelable dialog.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Host;

namespace Android.App
{
	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		readonly Context context;
		Window window;
		bool created;
		bool cancelable = true;
		IDialogInterfaceOnCancelListener cancelListener;
		IDialogInterfaceOnDismissListener dismissListener;

		public Dialog(Context context)
		{
			this.context = context;
		}

		/// <summary>
		/// The theme id is ignored in this stub; on Android it sets the dialog's theme.
		/// </summary>
		public Dialog(Context context, int themeResId) : this(context)
		{
		}

		protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public event EventHandler CancelEvent;
		public event EventHandler DismissEvent;
		public event EventHandler ShowEvent;

		public Context Context { get { return context; } }
		public Window Window { get { return window ?? (window = new Window(context)); } }
		public LayoutInflater LayoutInflater { get { return LayoutInflater.From(context); } }
		public bool IsShowing { get; private set; }
		public bool Cancelable { get { return cancelable; } }
		public Activity OwnerActivity { get; set; }

		/// <summary>The title the console shows.</summary>
		internal string TitleText { get; set; }

		public void SetTitle(int titleId) { TitleText = context.GetString(titleId); }
		public void SetTitle(string title) { TitleText = title; }
		public virtual void SetTitle(Java.Lang.ICharSequence title) { TitleText = title == null ? null : title.ToString(); }
		public void SetCancelable(bool flag) { cancelable = flag; }
		public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) { cancelListener = listener; }
		public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) { dismissListener = listener; }

		public void SetContentView(int layoutResID) { Window.SetContentView(layoutResID); }
		public void SetContentView(View view) { Window.SetContentView(view); }
		public View FindViewById(int id) { return Window.FindViewById(id); }
		public T FindViewById<T>(int id) where T : View { return (T)Window.FindViewById(id); }

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnStop() { }
		public virtual void OnBackPressed() { if (cancelable) Cancel(); }

		public virtual void Show()
		{
			RunOnMain(() => {
				if (IsShowing)
					return;
				if (!created) {
					created = true;
					OnCreate(null);
				}
				OnStart();
				IsShowing = true;
				AppHost.DialogShown(this);
				if (ShowEvent != null)
					ShowEvent(this, EventArgs.Empty);
			});
		}

		public virtual void Hide()
		{
			RunOnMain(() => {
				if (IsShowing) {
					IsShowing = false;
					AppHost.DialogDismissed(this);
				}
			});
		}

		public virtual void Dismiss()
		{
			RunOnMain(() => {
				if (!IsShowing)
					return;
				IsShowing = false;
				AppHost.DialogDismissed(this);
				OnStop();
				if (DismissEvent != null)
					DismissEvent(this, EventArgs.Empty);
				if (dismissListener != null)
					dismissListener.OnDismiss(this);
			});
		}

		public virtual void Cancel()
		{
			// Cancel handlers run on every call here, even when the dialog is not showing;
			// Android's Dialog.cancel sends its cancel message only the first time.
			RunOnMain(() => {
				if (CancelEvent != null)
					CancelEvent(this, EventArgs.Empty);
				if (cancelListener != null)
					cancelListener.OnCancel(this);
				Dismiss();
			});
		}

		/// <summary>Dialogs change on the main thread, as Android requires; other threads post there.</summary>
		internal static void RunOnMain(Action action)
		{
			var main = Looper.MainLooper;
			if (main == null || main.IsCurrentThread)
				action();
			else
				new Handler(main).Post(action);
		}

		/// <summary>Buttons the console can press (button id, label).</summary>
		internal virtual IList<Tuple<int, string>> Buttons { get { return new Tuple<int, string>[0]; } }

		internal virtual string MessageText { get { return null; } }

		internal virtual IList<string> ItemTexts { get { return null; } }

		internal virtual void Press(int which)
		{
		}

		internal virtual void PressItem(int index)
		{
		}
	}

	public class AlertDialog : Dialog
	{
		internal readonly Dictionary<int, Tuple<string, EventHandler<DialogClickEventArgs>>> ButtonMap = new Dictionary<int, Tuple<string, EventHandler<DialogClickEventArgs>>>();
		internal string[] Items;
		internal int CheckedItem = -1;
		internal EventHandler<DialogClickEventArgs> ItemHandler;
		string message;

		protected AlertDialog(Context context) : base(context)
		{
		}

		protected AlertDialog(Context context, int themeResId) : base(context, themeResId)
		{
		}

		public void SetMessage(string message) { this.message = message; }
		public void SetMessage(Java.Lang.ICharSequence message) { this.message = message == null ? null : message.ToString(); }
		public void SetView(View view) { SetContentView(view); }
		/// <summary>
		/// Icons are ignored in this stub; Android shows the icon in the dialog's title.
		/// </summary>
		public void SetIcon(int resId) { }
		public void SetIcon(Drawable icon) { }

		internal override string MessageText { get { return message; } }

		internal override IList<string> ItemTexts { get { return Items; } }

		internal override IList<Tuple<int, string>> Buttons {
			get {
				var list = new List<Tuple<int, string>>();
				foreach (var which in new[] { DialogInterface.ButtonPositive, DialogInterface.ButtonNegative, DialogInterface.ButtonNeutral })
					if (ButtonMap.ContainsKey(which))
						list.Add(Tuple.Create(which, ButtonMap[which].Item1));
				return list;
			}
		}

		/// <summary>A button calls its handler and closes the dialog, as Android's alert buttons do.</summary>
		internal override void Press(int which)
		{
			Tuple<string, EventHandler<DialogClickEventArgs>> b;
			if (ButtonMap.TryGetValue(which, out b) && b.Item2 != null)
				b.Item2(this, new DialogClickEventArgs(which));
			Dismiss();
		}

		/// <summary>A plain list item closes the dialog; a single-choice item only becomes checked.</summary>
		internal override void PressItem(int index)
		{
			if (Items == null || index < 0 || index >= Items.Length)
				throw new ArgumentOutOfRangeException("index", "no item " + (index + 1));
			bool single = isSingleChoice;
			if (single)
				CheckedItem = index;
			if (ItemHandler != null)
				ItemHandler(this, new DialogClickEventArgs(index));
			if (!single)
				Dismiss();
		}

		internal bool isSingleChoice;

		public class Builder : Java.Lang.Object
		{
			readonly Context context;
			string title;
			string message;
			View view;
			bool cancelable = true;
			string[] items;
			int checkedItem = -1;
			bool singleChoice;
			EventHandler<DialogClickEventArgs> itemHandler;
			readonly Dictionary<int, Tuple<string, EventHandler<DialogClickEventArgs>>> buttons = new Dictionary<int, Tuple<string, EventHandler<DialogClickEventArgs>>>();
			EventHandler cancelHandler;
			EventHandler dismissHandler;

			public Builder(Context context)
			{
				this.context = context;
			}

			/// <summary>
			/// The theme id is ignored in this stub; Android's builder creates its dialog with that
			/// theme.
			/// </summary>
			public Builder(Context context, int themeResId) : this(context)
			{
			}

			protected Builder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}

			public Context Context { get { return context; } }

			public virtual Builder SetTitle(int titleId) { title = context.GetString(titleId); return this; }
			public virtual Builder SetTitle(Java.Lang.ICharSequence title) { this.title = title == null ? null : title.ToString(); return this; }
			public Builder SetTitle(string title) { return SetTitle(title == null ? null : new Java.Lang.String(title)); }
			public virtual Builder SetMessage(int messageId) { message = context.GetString(messageId); return this; }
			public virtual Builder SetMessage(Java.Lang.ICharSequence message) { this.message = message == null ? null : message.ToString(); return this; }
			public Builder SetMessage(string message) { return SetMessage(message == null ? null : new Java.Lang.String(message)); }
			/// <summary>
			/// Ignored in this stub, unlike Android's builder, which puts the icon in the title of
			/// the dialog it creates.
			/// </summary>
			public virtual Builder SetIcon(int iconId) { return this; }
			public virtual Builder SetIcon(Drawable icon) { return this; }
			public virtual Builder SetView(View view) { this.view = view; return this; }
			public virtual Builder SetView(int layoutResId) { view = LayoutInflater.From(context).Inflate(layoutResId, null); return this; }
			public virtual Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }

			Builder Button(int which, string text, EventHandler<DialogClickEventArgs> handler)
			{
				buttons[which] = Tuple.Create(text, handler);
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { return Button(DialogInterface.ButtonPositive, text, handler); }
			public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(DialogInterface.ButtonPositive, context.GetString(textId), handler); }
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { return Button(DialogInterface.ButtonNegative, text, handler); }
			public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(DialogInterface.ButtonNegative, context.GetString(textId), handler); }

			public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
			{
				this.items = items;
				itemHandler = handler;
				singleChoice = false;
				return this;
			}

			public Builder SetItems(int itemsId, EventHandler<DialogClickEventArgs> handler)
			{
				return SetItems(context.Resources.GetStringArray(itemsId), handler);
			}

			public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
			{
				this.items = items;
				this.checkedItem = checkedItem;
				itemHandler = handler;
				singleChoice = true;
				return this;
			}

			public Builder SetSingleChoiceItems(int itemsId, int checkedItem, EventHandler<DialogClickEventArgs> handler)
			{
				return SetSingleChoiceItems(context.Resources.GetStringArray(itemsId), checkedItem, handler);
			}

			public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener)
			{
				cancelHandler = (s, e) => listener.OnCancel((IDialogInterface)s);
				return this;
			}

			public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener)
			{
				dismissHandler = (s, e) => listener.OnDismiss((IDialogInterface)s);
				return this;
			}

			public virtual AlertDialog Create()
			{
				var d = new AlertDialog(context);
				d.SetTitle(title);
				d.SetMessage(message);
				if (view != null)
					d.SetView(view);
				d.SetCancelable(cancelable);
				d.Items = items;
				d.CheckedItem = checkedItem;
				d.isSingleChoice = singleChoice;
				d.ItemHandler = itemHandler;
				foreach (var b in buttons)
					d.ButtonMap[b.Key] = b.Value;
				if (cancelHandler != null)
					d.CancelEvent += cancelHandler;
				if (dismissHandler != null)
					d.DismissEvent += dismissHandler;
				return d;
			}

			public virtual AlertDialog Show()
			{
				var d = Create();
				d.Show();
				return d;
			}
		}
	}

	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog(Context context) : base(context)
		{
		}

		public ProgressDialog(Context context, int theme) : base(context, theme)
		{
		}

		public bool Indeterminate { get; set; }
		public int Progress { get; set; }
		public int Max { get; set; }

		public static ProgressDialog Show(Context context, string title, string message)
		{
			return Show(context, title, message, false);
		}

		/// <summary>
		/// The dialog keeps the default of being cancelable here; Android's ProgressDialog.show
		/// without a cancelable argument makes it not cancelable.
		/// </summary>
		public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
		{
			var d = new ProgressDialog(context);
			d.SetTitle(title);
			d.SetMessage(message);
			d.Indeterminate = indeterminate;
			d.Show();
			return d;
		}
	}
}
