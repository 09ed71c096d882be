// Part of the stand-in of Mono.Android (views): Android.Text and its Format, Method, Style and Util
// namespaces: text-change listeners and their event arguments, editable and spannable text,
// input types and filters, transformation methods, ellipsizing and linkifying.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Graphics;
using Android.Runtime;

namespace Android.Text
{
	public interface INoCopySpan
	{
	}

	public interface ISpanned : Java.Lang.ICharSequence
	{
	}

	public interface ISpannable : ISpanned
	{
		void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
	}

	public interface IEditable : ISpannable
	{
	}

	public interface ITextWatcher : INoCopySpan
	{
		void AfterTextChanged(IEditable s);
		void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
		void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
	}

	public interface IInputFilter
	{
	}

	/// <summary>Keeps at most Max characters (TextView cuts longer text).</summary>
	public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
	{
		public InputFilterLengthFilter(int max) { Max = max; }

		public int Max { get; private set; }
	}

	[Flags]
	public enum InputTypes
	{
		Null = 0,
		ClassText = 1,
		ClassNumber = 2,
		ClassPhone = 3,
		ClassDatetime = 4,
		TextVariationEmailAddress = 32,
		TextVariationPassword = 128,
		TextVariationPersonName = 96,
		TextVariationVisiblePassword = 144,
		NumberVariationPassword = 16,
		TextFlagMultiLine = 131072,
		TextFlagCapSentences = 16384
	}

	[Flags]
	public enum SpanTypes
	{
		InclusiveExclusive = 17,
		InclusiveInclusive = 18,
		ExclusiveExclusive = 33,
		ExclusiveInclusive = 34
	}

	/// <summary>Text with spans (objects over character ranges).</summary>
	public class SpannableString : Java.Lang.Object, ISpannable
	{
		readonly string _text;
		readonly List<Tuple<Java.Lang.Object, int, int, SpanTypes>> _spans = new List<Tuple<Java.Lang.Object, int, int, SpanTypes>>();

		public SpannableString(string source) { _text = source ?? ""; }

		public SpannableString(Java.Lang.ICharSequence source) : this(source == null ? null : source.ToString()) { }

		public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
		{
			if (start < 0 || end > _text.Length || start > end)
				throw new Java.Lang.IndexOutOfBoundsException("setSpan (" + start + " ... " + end + ") ends beyond length " + _text.Length);
			_spans.Add(Tuple.Create(what, start, end, flags));
		}

		public int Length() { return _text.Length; }

		public override string ToString() { return _text; }
	}

	/// <summary>The editable text handed to text watchers (a copy of the view's text).</summary>
	public class Editable : SpannableString, IEditable
	{
		public Editable(string text) : base(text) { }
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
		{
			Text = text;
			Start = start;
			BeforeCount = beforeCount;
			AfterCount = afterCount;
		}

		public IEnumerable<char> Text { get; private set; }

		public int Start { get; private set; }

		public int BeforeCount { get; private set; }

		public int AfterCount { get; private set; }
	}

	public class AfterTextChangedEventArgs : EventArgs
	{
		public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }

		public IEditable Editable { get; private set; }
	}

	public class TextPaint : Paint
	{
		public TextPaint() { }

		public TextPaint(PaintFlags flags) : base(flags) { }
	}

	public class TextUtils : Java.Lang.Object
	{
		public sealed class TruncateAt : Java.Lang.Enum
		{
			public static readonly TruncateAt Start = new TruncateAt();
			public static readonly TruncateAt Middle = new TruncateAt();
			public static readonly TruncateAt End = new TruncateAt();
			public static readonly TruncateAt Marquee = new TruncateAt();

			TruncateAt() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { }
		}

		/// <summary>The text, cut with "…" where the paint measures it wider than avail.</summary>
		public static string Ellipsize(string text, TextPaint p, float avail, TruncateAt where)
		{
			if (text == null || p.MeasureText(text) <= avail)
				return text;
			const string ellipsis = "\u2026";
			for (int keep = text.Length - 1; keep >= 0; keep--)
			{
				string candidate;
				if (where == TruncateAt.Start)
					candidate = ellipsis + text.Substring(text.Length - keep);
				else if (where == TruncateAt.Middle)
					candidate = text.Substring(0, (keep + 1) / 2) + ellipsis + text.Substring(text.Length - keep / 2);
				else
					candidate = text.Substring(0, keep) + ellipsis;
				if (p.MeasureText(candidate) <= avail)
					return candidate;
			}
			return "";
		}
	}
}

namespace Android.Text.Format
{
	/// <summary>Only named by the ACRA binding (001) as a parameter type.</summary>
	public class Time : Java.Lang.Object
	{
	}
}

namespace Android.Text.Method
{
	public interface ITransformationMethod
	{
		string Transform(string source);
	}

	public abstract class ReplacementTransformationMethod : Java.Lang.Object, ITransformationMethod
	{
		public abstract string Transform(string source);
	}

	/// <summary>Shows line breaks as spaces.</summary>
	public class HideReturnsTransformationMethod : ReplacementTransformationMethod
	{
		static HideReturnsTransformationMethod _instance;

		public static HideReturnsTransformationMethod Instance { get { return _instance ?? (_instance = new HideReturnsTransformationMethod()); } }

		/// <summary>
		/// This stub turns both carriage returns and line feeds into spaces. Android's
		/// HideReturnsTransformationMethod replaces only carriage returns, with an invisible
		/// character, so line feeds still break lines.
		/// </summary>
		public override string Transform(string source) { return source == null ? null : source.Replace('\r', ' ').Replace('\n', ' '); }
	}

	/// <summary>Shows every character as a dot.</summary>
	public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
	{
		static PasswordTransformationMethod _instance;

		public static PasswordTransformationMethod Instance { get { return _instance ?? (_instance = new PasswordTransformationMethod()); } }

		public string Transform(string source) { return source == null ? null : new string('\u2022', source.Length); }
	}
}

namespace Android.Text.Style
{
	public abstract class CharacterStyle : Java.Lang.Object
	{
	}

	public class ForegroundColorSpan : CharacterStyle
	{
		public ForegroundColorSpan(Color color) { ForegroundColor = color; }

		public Color ForegroundColor { get; private set; }
	}
}

namespace Android.Text.Util
{
	[Flags]
	public enum MatchOptions
	{
		WebUrls = 1,
		EmailAddresses = 2,
		PhoneNumbers = 4,
		MapAddresses = 8,
		All = 15
	}

	public class Linkify : Java.Lang.Object
	{
		static readonly Regex WebUrl = new Regex(@"\b(https?://|www\.)\S+", RegexOptions.IgnoreCase);
		static readonly Regex Email = new Regex(@"\b[\w.+-]+@[\w-]+(\.[\w-]+)+\b");
		static readonly Regex Phone = new Regex(@"\+?\d[\d\s()-]{5,}\d");

		/// <summary>Finds the links in the view's text (kept in its Links); true if there are any.</summary>
		public static bool AddLinks(Android.Widget.TextView text, MatchOptions mask)
		{
			// MapAddresses is never checked, so address matching is skipped. The matches are only
			// stored as strings in Links, whereas Android's Linkify attaches URL spans to the
			// view's text so the links can be tapped.
			var found = new List<string>();
			string s = text.Text ?? "";
			if ((mask & MatchOptions.WebUrls) != 0)
				found.AddRange(WebUrl.Matches(s).Cast<Match>().Select(m => m.Value));
			if ((mask & MatchOptions.EmailAddresses) != 0)
				found.AddRange(Email.Matches(s).Cast<Match>().Select(m => m.Value));
			if ((mask & MatchOptions.PhoneNumbers) != 0)
				found.AddRange(Phone.Matches(s).Cast<Match>().Select(m => m.Value));
			text.Links = found.ToArray();
			return found.Count > 0;
		}
	}
}
