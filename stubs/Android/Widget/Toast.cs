// Part of the stand-in of Mono.Android (views): Android.Widget.Toast. Show raises the static Shown
// event, which the host's console prints; a toast shown again while it is still up is not told twice.
using System;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
	public enum ToastLength
	{
		Short = 0,
		Long = 1
	}

	public class Toast : Java.Lang.Object
	{
		readonly Context _context;
		DateTime _upUntil;
		string _text;

		public Toast(Context context) { _context = context; }

		/// <summary>Raised on every Show of a toast that is not up already.</summary>
		public static event Action<Toast> Shown;

		public static Toast MakeText(Context context, string text, ToastLength duration)
		{
			return new Toast(context) { _text = text, Duration = duration };
		}

		public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration)
		{
			return MakeText(context, text == null ? null : text.ToString(), duration);
		}

		public static Toast MakeText(Context context, int resId, ToastLength duration)
		{
			return MakeText(context, context.Resources.GetString(resId), duration);
		}

		public Context Context { get { return _context; } }

		public ToastLength Duration { get; set; }

		public View View { get; set; }

		public GravityFlags Gravity { get; private set; }

		public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { Gravity = gravity; }

		public void SetText(string s) { _text = s; }

		public void SetText(int resId) { _text = _context.Resources.GetString(resId); }

		/// <summary>The text shown: the toast's text, or the texts of its custom view.</summary>
		public string Text
		{
			get
			{
				if (_text != null || View == null)
					return _text;
				return string.Join(" ", ViewDebug.Texts(View).Where(t => t.Length > 0));
			}
		}

		public bool IsShowing { get { lock (this) return DateTime.UtcNow < _upUntil; } }

		public void Show()
		{
			lock (this)
			{
				bool up = DateTime.UtcNow < _upUntil;
				_upUntil = DateTime.UtcNow.AddMilliseconds(Duration == ToastLength.Long ? 3500 : 2000);
				if (up)
					return;
			}
			var shown = Shown;
			if (shown != null)
				shown(this);
		}

		public void Cancel()
		{
			lock (this)
				_upUntil = DateTime.MinValue;
		}

		public override string ToString() { return Text ?? ""; }
	}
}
