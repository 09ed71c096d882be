// Part of the stand-in of Mono.Android (views): text and button widgets (TextView, EditText,
// Button, CompoundButton, CheckBox, RadioButton, Switch). They keep their text, hint and checked
// state and raise the text and check events when these change.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public class TextView : View
	{
		public enum BufferType
		{
			Normal = 0,
			Spannable = 1,
			Editable = 2
		}

		string _text = "";
		readonly List<ITextWatcher> _watchers = new List<ITextWatcher>();
		IInputFilter[] _filters = new IInputFilter[0];

		public TextView(Context context) : base(context) { }

		public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

		protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public event EventHandler<TextChangedEventArgs> BeforeTextChanged;

		public event EventHandler<TextChangedEventArgs> TextChanged;

		public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

		/// <summary>The text; setting it raises the text-change events and listeners.</summary>
		public virtual string Text
		{
			get { return _text; }
			set { ChangeText(value); }
		}

		public Java.Lang.ICharSequence TextFormatted
		{
			get { return new Java.Lang.String(_text); }
			set { ChangeText(value == null ? "" : value.ToString()); }
		}

		/// <summary>
		/// Each call returns a new Editable that holds a copy of the text, so edits to it never
		/// reach the view. On Android this gives the view's own editable buffer, or null when the
		/// text is not editable.
		/// </summary>
		public IEditable EditableText { get { return new Editable(_text); } }

		/// <summary>Sets the text without raising events (the layout inflater's android:text).</summary>
		internal void SetTextSilently(string text) { _text = text ?? ""; }

		void ChangeText(string value)
		{
			value = value ?? "";
			// Only length filters are applied here, by cutting the text to their Max. Android runs
			// every input filter on the new text.
			foreach (var filter in _filters.OfType<InputFilterLengthFilter>())
				if (value.Length > filter.Max)
					value = value.Substring(0, filter.Max);
			string old = _text;
			var before = new Java.Lang.String(old);
			foreach (var w in _watchers.ToArray())
				w.BeforeTextChanged(before, 0, old.Length, value.Length);
			var beforeHandler = BeforeTextChanged;
			if (beforeHandler != null)
				beforeHandler(this, new TextChangedEventArgs(old, 0, old.Length, value.Length));
			_text = value;
			OnTextChanged(value, old);
			var now = new Java.Lang.String(value);
			foreach (var w in _watchers.ToArray())
				w.OnTextChanged(now, 0, old.Length, value.Length);
			var changed = TextChanged;
			if (changed != null)
				changed(this, new TextChangedEventArgs(value, 0, old.Length, value.Length));
			var editable = new Editable(value);
			foreach (var w in _watchers.ToArray())
				w.AfterTextChanged(editable);
			var after = AfterTextChanged;
			if (after != null)
				after(this, new AfterTextChangedEventArgs(editable));
		}

		internal virtual void OnTextChanged(string text, string old) { }

		public void SetText(string text, BufferType type) { Text = text; }

		public void SetText(Java.Lang.ICharSequence text, BufferType type) { TextFormatted = text; }

		public void SetText(int resid) { Text = Resources.GetString(resid); }

		public int Length() { return _text.Length; }

		public virtual string Hint { get; set; }

		public void AddTextChangedListener(ITextWatcher watcher) { _watchers.Add(watcher); }

		public void SetFilters(IInputFilter[] filters) { _filters = filters ?? new IInputFilter[0]; }

		public virtual InputTypes InputType { get; set; }

		public ITransformationMethod TransformationMethod { get; set; }

		public TextUtils.TruncateAt Ellipsize { get; set; }

		public GravityFlags Gravity { get; set; }

		public int MaxLines { get; private set; }

		public virtual void SetMaxLines(int maxlines) { MaxLines = maxlines; }

		/// <summary>
		/// false gives MaxLines 0 here, while on Android setSingleLine(false) lifts the line limit.
		/// </summary>
		public void SetSingleLine(bool singleLine) { MaxLines = singleLine ? 1 : 0; }

		public string Error { get; set; }

		/// <summary>The links Linkify.AddLinks found in the text.</summary>
		public string[] Links { get; internal set; }

		public Color CurrentTextColor { get; private set; }

		public ColorStateList TextColors { get; private set; }

		/// <summary>
		/// Each setter fills only its own property: a single color leaves TextColors as it was, and
		/// a color list leaves CurrentTextColor as it was. On Android both setters update the
		/// view's color state list and its current color.
		/// </summary>
		public void SetTextColor(Color color) { CurrentTextColor = color; }

		public void SetTextColor(ColorStateList colors) { TextColors = colors; }

		public float TextSize { get; set; } = 14f;

		/// <summary>
		/// The unit is ignored and the size is stored as given. Android converts the size to pixels
		/// by its unit, and its TextSize then returns that pixel value.
		/// </summary>
		public void SetTextSize(ComplexUnitType unit, float size) { TextSize = size; }

		public Typeface Typeface { get; set; }

		/// <summary>
		/// The style is ignored here. Android's TextView applies it to the typeface and fakes bold
		/// or italic where the typeface lacks them.
		/// </summary>
		public void SetTypeface(Typeface tf, TypefaceStyle style) { Typeface = tf; }

		public void SetTypeface(Typeface tf) { Typeface = tf; }

		public Drawable[] CompoundDrawables { get; private set; } = new Drawable[4];

		public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
		{
			// The bounds of the drawables are left untouched, while Android sets the bounds of
			// each one to its intrinsic size.
			CompoundDrawables = new[] { left, top, right, bottom };
		}

		public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
		{
			Func<int, Drawable> get = id => id != 0 ? Resources.GetDrawable(id) : null;
			CompoundDrawables = new[] { get(left), get(top), get(right), get(bottom) };
		}

		public int SelectionStart { get; protected set; }

		public int SelectionEnd { get; protected set; }
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context) { Focusable = true; }

		public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = true; }

		public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Focusable = true; }

		public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Focusable = true; }

		protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		internal override void OnTextChanged(string text, string old)
		{
			SelectionStart = SelectionEnd = text.Length;
		}

		public void SetSelection(int index) { SetSelection(index, index); }

		public void SetSelection(int start, int stop)
		{
			if (start < 0 || stop > Length())
				throw new Java.Lang.IndexOutOfBoundsException("setSelection(" + start + ", " + stop + ") out of range " + Length());
			SelectionStart = start;
			SelectionEnd = stop;
		}
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context) { Clickable = true; }

		public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }

		public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }

		public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Clickable = true; }

		protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	public abstract class CompoundButton : Button, ICheckable
	{
		public interface IOnCheckedChangeListener
		{
			void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
			public bool IsChecked { get; private set; }
		}

		bool _checked;
		IOnCheckedChangeListener _listener;

		protected CompoundButton(Context context) : base(context) { }

		protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

		protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener) { _listener = listener; }

		/// <summary>Setting a new value tells the listener and raises CheckedChange.</summary>
		public virtual bool Checked
		{
			get { return _checked; }
			set
			{
				if (_checked == value)
					return;
				_checked = value;
				if (_listener != null)
					_listener.OnCheckedChanged(this, value);
				var handler = CheckedChange;
				if (handler != null)
					handler(this, new CheckedChangeEventArgs(value));
			}
		}

		internal void SetCheckedSilently(bool value) { _checked = value; }

		public virtual void Toggle() { Checked = !Checked; }

		/// <summary>A click toggles the state first, as on a device.</summary>
		public override bool PerformClick()
		{
			Toggle();
			base.PerformClick();
			return true;
		}
	}

	public interface ICheckable
	{
		bool Checked { get; set; }
		void Toggle();
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context) : base(context) { }

		public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	public class RadioButton : CompoundButton
	{
		public RadioButton(Context context) : base(context) { }

		public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>A radio button only turns on when clicked.</summary>
		public override void Toggle()
		{
			if (!Checked)
				Checked = true;
		}
	}
}
