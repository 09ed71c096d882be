// Part of the stand-in of Mono.Android (views): what the host's console uses to look at and use a
// view tree: print it (id names, types, texts, state, what the app's own views draw), find a view
// by name, tap, long-press or touch it, type into it, and read or tap the rows of a list. Call
// these on the host's main (UI) thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Widget;
using Android.Support.V7.Widget;

namespace Android.Views
{
	public static class ViewDebug
	{
		/// <summary>The id's name ("login_field", "android:content"), the number if it has no name, "" for no id.</summary>
		public static string IdName(int id)
		{
			if (id == -1 || id == 0)
				return "";
			string name = AppResources.NameOf("Id", id);
			if (name != null)
				return AppResources.IdOf("Id", name) == id ? name : "android:" + name.ToLowerInvariant();
			return "#" + id.ToString("x");
		}

		/// <summary>One line per view, indented by depth: [id] Type "text" (hint) flags. Gone views are shown with their subtree folded.</summary>
		public static string Dump(View root)
		{
			var sb = new StringBuilder();
			Dump(root, 0, sb);
			return sb.ToString();
		}

		static void Dump(View v, int depth, StringBuilder sb)
		{
			sb.Append(' ', depth * 2).Append(Describe(v)).Append('\n');
			if (v.Visibility == ViewStates.Gone)
				return;
			var auto = v as AutoCompleteTextView;
			if (auto != null && auto.IsPopupShowing)
			{
				var rows = auto.SuggestionRows;
				for (int i = 0; i < rows.Count; i++)
					sb.Append(' ', depth * 2 + 2).Append("suggestion ").Append(i).Append(": ").Append(string.Join(" | ", Texts(rows[i]).Where(t => t.Length > 0))).Append('\n');
			}
			var group = v as ViewGroup;
			if (group == null)
				return;
			bool isList = v is AdapterView || v is RecyclerView;
			var children = group.Children;
			for (int i = 0; i < children.Count; i++)
			{
				if (isList)
					sb.Append(' ', depth * 2 + 2).Append("row ").Append(i).Append(":\n");
				Dump(children[i], depth + (isList ? 2 : 1), sb);
			}
		}

		/// <summary>One view: [id] Type "text" (hint: ...) and its state.</summary>
		public static string Describe(View v)
		{
			var sb = new StringBuilder();
			string id = IdName(v.Id);
			if (id.Length > 0)
				sb.Append('[').Append(id).Append("] ");
			sb.Append(v.GetType().Name);
			var text = v as TextView;
			if (text != null)
			{
				string shown = text.Text ?? "";
				if (text.TransformationMethod != null)
					shown = text.TransformationMethod.Transform(shown);
				else if (IsPassword(text.InputType))
					shown = new string('\u2022', shown.Length);
				sb.Append(" \"").Append(shown).Append('"');
				if (!string.IsNullOrEmpty(text.Hint) && string.IsNullOrEmpty(text.Text))
					sb.Append(" (hint: ").Append(text.Hint).Append(')');
			}
			var compound = v as CompoundButton;
			if (compound != null)
				sb.Append(compound.Checked ? " [x]" : " [ ]");
			var image = v as ImageView;
			if (image != null && image.SourceName != null)
				sb.Append(" src=").Append(image.SourceName);
			if (v is AdapterView || v is RecyclerView)
				sb.Append(" rows=").Append(((ViewGroup)v).ChildCount);
			if (v.Visibility == ViewStates.Gone)
				sb.Append(" (gone)");
			else if (v.Visibility == ViewStates.Invisible)
				sb.Append(" (invisible)");
			if (!v.Enabled)
				sb.Append(" (disabled)");
			if (v.IsFocused)
				sb.Append(" (focused)");
			if (v.HasOnClickListeners || v is CompoundButton)
				sb.Append(" (tap)");
			if (v.ContextMenuListener != null)
				sb.Append(" (press)");
			var drawn = Drawn(v);
			if (drawn.Count > 0)
				sb.Append(' ').Append(v.Width).Append('x').Append(v.Height).Append(" drawn:");
			for (int i = 0; i < drawn.Count; i++)
				sb.Append(" (").Append(i + 1).Append(") ").Append(drawn[i].Item1 == "image" ? "image at " + drawn[i].Item2.Left + "," + drawn[i].Item2.Top : "\"" + drawn[i].Item1 + "\"");
			return sb.ToString();
		}

		static bool IsPassword(Android.Text.InputTypes type)
		{
			int t = (int)type;
			int cls = t & 0xf, variation = t & 0xff0;
			return (cls == (int)Android.Text.InputTypes.ClassText && variation == (int)Android.Text.InputTypes.TextVariationPassword)
				|| (cls == (int)Android.Text.InputTypes.ClassNumber && variation == (int)Android.Text.InputTypes.NumberVariationPassword);
		}

		/// <summary>The texts of the text views in the tree, in order.</summary>
		public static IList<string> Texts(View root)
		{
			var texts = new List<string>();
			Walk(root, v =>
			{
				var t = v as TextView;
				if (t != null && t.Visibility == ViewStates.Visible)
					texts.Add(t.Text ?? "");
			});
			return texts;
		}

		/// <summary>Calls the action on every view of the tree, parents first.</summary>
		public static void Walk(View root, Action<View> action)
		{
			action(root);
			var group = root as ViewGroup;
			if (group != null)
				foreach (var child in group.Children)
					Walk(child, action);
		}

		/// <summary>
		/// The view named: an id name (or "android:name", or "#hex"), else a view whose text or hint or
		/// type is the name. "NAME:N" is the Nth such view (1 is the first, visible views before hidden ones),
		/// "A/B" a view B inside view A, and a number inside a list its row; null if none.
		/// </summary>
		public static View Find(View root, string name)
		{
			foreach (var part in name.Split('/'))
				if ((root = FindIn(root, part)) == null)
					return null;
			return root;
		}

		static View FindIn(View root, string name)
		{
			int n;
			var rows = Rows(root);
			if (rows.Count > 0 && int.TryParse(name, out n))
				return n >= 0 && n < rows.Count ? rows[n] : null;
			int colon = name.LastIndexOf(':');
			if (colon > 0 && int.TryParse(name.Substring(colon + 1), out n))
				name = name.Substring(0, colon);
			else
				n = 1;
			int id = 0;
			if (name.StartsWith("#"))
				int.TryParse(name.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out id);
			else if (name.StartsWith("android:"))
				id = AppResources.IdOf("Id", name.Substring(8), true);
			else
				id = AppResources.IdOf("Id", name);
			var found = new List<View>();
			var hidden = new List<View>();
			Walk(root, v =>
			{
				var t = v as TextView;
				bool match = id != 0 ? v.Id == id : t != null && (t.Text == name || t.Hint == name) || v.GetType().Name == name;
				if (match && v != root)
					(v.IsShown ? found : hidden).Add(v);
			});
			found.AddRange(hidden);
			return n >= 1 && n <= found.Count ? found[n - 1] : null;
		}

		/// <summary>
		/// Taps a view: its click (a check box toggles); a view that takes no clicks passes the tap to
		/// the nearest ancestor that does, or to the list row it is in.
		/// </summary>
		public static bool Tap(View view)
		{
			for (View v = view; v != null; v = v.Parent as View)
			{
				if (!v.Enabled)
					return false;
				if (v.HasOnClickListeners || v is CompoundButton)
					return v.PerformClick();
				var list = v.Parent as AdapterView;
				if (list != null)
					return list.TapRow(list.IndexOfChild(v));
				if (v.Clickable && v is Button)
					return v.PerformClick();
			}
			return view.PerformClick();
		}

		/// <summary>
		/// Long-presses a view: the context menu of the nearest view registered for one (it or an
		/// ancestor), with the items that it and its registered ancestors add; null if none is registered.
		/// </summary>
		public static Menu LongPress(View view)
		{
			Menu menu = null;
			for (View v = view; v != null; v = v.Parent as View)
				if (v.ContextMenuListener != null)
					v.ContextMenuListener(menu = menu ?? new Menu(v.Context), v);
			return menu;
		}

		/// <summary>What a shown and laid out view of the app's own drawing draws (texts, and "image" for a
		/// bitmap), with the areas, in its own coordinates.</summary>
		public static IList<Tuple<string, Android.Graphics.RectF>> Drawn(View v)
		{
			var draw = v.GetType().GetMethod("OnDraw", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			if (v is ViewGroup || !v.IsShown || v.Width == 0 || draw.DeclaringType.Assembly == typeof(View).Assembly)
				return new Tuple<string, Android.Graphics.RectF>[0];
			var canvas = new Android.Graphics.Canvas();
			v.Draw(canvas);
			return canvas.Drawn;
		}

		/// <summary>Touches a view at a point of its own: a down and an up, to the view and, while it
		/// takes no down, to its ancestors (as a finger does); false if none takes it.</summary>
		public static bool Touch(View view, float x, float y)
		{
			long now = Android.OS.SystemClock.UptimeMillis();
			for (View v = view; v != null; x += v.Left, y += v.Top, v = v.Parent as View)
				if (v.OnTouchEvent(MotionEvent.Obtain(now, now, MotionEventActions.Down, x, y, 0)))
				{
					v.OnTouchEvent(MotionEvent.Obtain(now, now, MotionEventActions.Up, x, y, 0));
					return true;
				}
			return false;
		}

		/// <summary>Types into a text field: it takes the focus and its text is replaced (raising the text events).</summary>
		public static bool Type(View view, string text)
		{
			var field = view as TextView;
			if (field == null || !field.Enabled)
				return false;
			field.RequestFocus();
			field.Text = text;
			return true;
		}

		/// <summary>The rows of a list (ListView, RecyclerView) or the suggestions of an auto-complete field.</summary>
		public static IList<View> Rows(View list)
		{
			var auto = list as AutoCompleteTextView;
			if (auto != null)
				return auto.SuggestionRows;
			var group = list as ViewGroup;
			if (group != null && (list is AdapterView || list is RecyclerView))
				return group.Children;
			return new View[0];
		}

		/// <summary>Presses row N of a list, or picks suggestion N of an auto-complete field.</summary>
		public static bool TapItem(View list, int n)
		{
			var auto = list as AutoCompleteTextView;
			if (auto != null)
				return auto.PickSuggestion(n);
			var adapterView = list as AdapterView;
			if (adapterView != null)
				return adapterView.TapRow(n);
			var recycler = list as RecyclerView;
			if (recycler != null)
			{
				var row = recycler.GetChildAt(n);
				if (row == null)
					return false;
				if (row.HasOnClickListeners)
					return row.PerformClick();
				// A recycler row usually puts its listener on an inner view.
				View target = null;
				Walk(row, v => { if (target == null && (v.HasOnClickListeners || v is CompoundButton)) target = v; });
				return target != null && target.PerformClick();
			}
			return false;
		}
	}
}
