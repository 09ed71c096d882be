// Part of the stand-in of Mono.Android (host): the console commands. Views are named by their id
// names (as in the app's layouts), texts, hints, types and places; the views part walks and works
// the view trees (ViewDebug).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Views;

namespace Android.Host
{
	public static partial class AppHost
	{
		static void Run(string command)
		{
			if (command.Length == 0)
				return;
			var parts = command.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length > 1 && parts[1].StartsWith("\"")) {
				// A quoted name may hold spaces: verb "NAME" REST.
				var rest = command.Substring(command.IndexOf('"') + 1);
				int end = rest.IndexOf('"');
				if (end < 0)
					throw new CommandException("no closing quote");
				var tail = rest.Substring(end + 1).Trim();
				parts = tail.Length > 0 ? new[] { parts[0], rest.Substring(0, end), tail } : new[] { parts[0], rest.Substring(0, end) };
			}
			var verb = parts[0].ToLowerInvariant();
			if (verb == "menu" && parts.Length > 2)
				parts = new[] { parts[0], parts[1] + " " + parts[2] };
			if (verb == "quit" || verb == "exit") {
				Stop();
				return;
			}
			if (main == null)
				throw new CommandException("the app is not running");
			if (verb == "wait") {
				int ms;
				if (parts.Length < 2 || !int.TryParse(parts[1], out ms))
					throw new CommandException("usage: wait MS");
				Thread.Sleep(ms);
				WaitIdle();
				return;
			}
			main.RunAndWait(() => OnMain(verb, parts), BusyTimeout);
			WaitIdle();
		}

		/// <summary>A command that cannot be done (bad usage, no such view); the app's own exceptions are crashes.</summary>
		sealed class CommandException : Exception
		{
			public CommandException(string message) : base(message)
			{
			}
		}

		static void OnMain(string verb, string[] parts)
		{
			try {
				Command(verb, parts);
			} catch (CommandException) {
				throw;
			} catch (Exception e) {
				ReportCrash(e);
			}
		}

		static void Command(string verb, string[] parts)
		{
			switch (verb) {
			case "screen":
				Print(DescribeScreen());
				break;
			case "tap":
				Need(parts, 2, "tap ID");
				if (!Android.Views.ViewDebug.Tap(FindView(parts[1])))
					throw new CommandException(parts[1] + " does not respond to a tap");
				break;
			case "type":
				Need(parts, 2, "type ID TEXT");
				if (!Android.Views.ViewDebug.Type(FindView(parts[1]), parts.Length > 2 ? parts[2] : ""))
					throw new CommandException(parts[1] + " takes no text");
				break;
			case "item": {
					Need(parts, 3, "item ID N");
					if (!Android.Views.ViewDebug.TapItem(FindView(parts[1]), Number(parts[2])))
						throw new CommandException(parts[1] + " has no row " + parts[2]);
					break;
				}
			case "touch": {
					Need(parts, 3, "touch ID X Y, or touch ID N (drawn item N)");
					var view = FindView(parts[1]);
					var at = parts[2].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					float x, y;
					if (at.Length > 1) {
						x = Number(at[0]);
						y = Number(at[1]);
					} else {
						var drawn = Android.Views.ViewDebug.Drawn(view);
						int n = Number(at[0]);
						if (n < 1 || n > drawn.Count)
							throw new CommandException(parts[1] + " draws " + drawn.Count + " item(s)");
						x = (drawn[n - 1].Item2.Left + drawn[n - 1].Item2.Right) / 2;
						y = (drawn[n - 1].Item2.Top + drawn[n - 1].Item2.Bottom) / 2;
					}
					if (!Android.Views.ViewDebug.Touch(view, x, y))
						throw new CommandException(parts[1] + " takes no touch");
					break;
				}
			case "press": {
					Need(parts, 2, "press ID [N]");
					var menu = Android.Views.ViewDebug.LongPress(FindView(parts.Length > 2 ? parts[1] + "/" + parts[2] : parts[1]));
					if (menu == null || !Items(menu).Any())
						throw new CommandException(parts[1] + " has no context menu");
					contextMenu = menu;
					contextActivity = CurrentActivity;
					Print(MenuLine(menu));
					break;
				}
			case "notification":
				Need(parts, 2, "notification N [ACTION]");
				TapNotification(Number(parts[1]), parts.Length > 2 ? parts[2] : null);
				break;
			case "back":
				Back();
				break;
			case "menu":
				Menu(parts.Length > 1 ? parts[1] : null);
				break;
			case "dialog":
				Need(parts, 2, "dialog N");
				PressDialog(parts);
				break;
			case "start":
				StartFromOutside(parts);
				break;
			case "broadcast":
				Broadcast(parts);
				break;
			case "contact":
				Contact(parts);
				break;
			case "pick":
				Pick(parts);
				break;
			default:
				throw new CommandException("unknown command: " + verb);
			}
		}

		static void Need(string[] parts, int count, string usage)
		{
			if (parts.Length < count)
				throw new CommandException("usage: " + usage);
		}

		static int Number(string text)
		{
			int n;
			if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
				throw new CommandException("not a number: " + text);
			return n;
		}

		/// <summary>A view of the front dialog, else of the current activity, by name (ViewDebug.Find).</summary>
		static View FindView(string id)
		{
			var roots = new List<View>();
			var dialog = TopDialog;
			if (dialog != null)
				roots.Add(dialog.Window.DecorView);
			var activity = CurrentActivity;
			if (activity != null)
				roots.Add(activity.Window.DecorView);
			foreach (var root in roots) {
				var v = Android.Views.ViewDebug.Find(root, id);
				if (v != null)
					return v;
			}
			throw new CommandException("no view " + id + " on the screen");
		}

		/// <summary>The context menu a long press opened, in front until an item is chosen or back.</summary>
		static Android.Views.Menu contextMenu;
		static Activity contextActivity;

		static Android.Views.Menu OpenContextMenu {
			get { return contextActivity == CurrentActivity ? contextMenu : null; }
		}

		static void Back()
		{
			if (OpenContextMenu != null) {
				contextMenu = null;
				return;
			}
			var pick = pendingPick;
			if (pick != null) {
				pendingPick = null;
				pick(Result.Canceled, null);
				return;
			}
			var dialog = TopDialog;
			if (dialog != null) {
				dialog.OnBackPressed();
				return;
			}
			var activity = CurrentActivity;
			if (activity == null)
				throw new CommandException("no activity");
			activity.OnBackPressed();
		}

		static IEnumerable<IMenuItem> Items(IMenu menu)
		{
			var m = menu as Android.Views.Menu;
			return m == null ? Enumerable.Empty<IMenuItem>() : m.Items.Cast<IMenuItem>().Where(i => i.IsVisible);
		}

		/// <summary>Without an id: the open context menu, else the options menu is listed. With one (id
		/// name, number, or a title): that item is selected ("home" is the action bar's home/up button).</summary>
		static void Menu(string id)
		{
			var activity = CurrentActivity;
			if (activity == null)
				throw new CommandException("no activity");
			var context = OpenContextMenu;
			var menu = context ?? activity.GetOptionsMenu(true);
			if (id == null) {
				Print(context != null ? MenuLine(context) : "menu: " + string.Join(", ", Items(menu).Select(MenuLabel)));
				return;
			}
			IMenuItem item;
			if (id == "home" && context == null)
				item = new MenuItem(activity, 0, Android.Resource.Id.Home, 0, "home");
			else
				item = Items(menu).FirstOrDefault(i => Android.Views.ViewDebug.IdName(i.ItemId) == id || i.ItemId.ToString(CultureInfo.InvariantCulture) == id)
					?? Items(menu).FirstOrDefault(i => string.Equals(i.Title, id, StringComparison.OrdinalIgnoreCase));
			if (item == null)
				throw new CommandException("no menu item " + id);
			// When the options "home" item is not handled (SelectOptionsItem returns false), the
			// host falls back to OnBackPressed. On Android, an unhandled home item navigates up
			// only when the activity declares a parent, and otherwise does nothing.
			if (context != null) {
				contextMenu = null;
				activity.SelectContextItem(item);
			} else if (!activity.SelectOptionsItem(item) && id == "home")
				activity.OnBackPressed();
		}

		/// <summary>Taps notification N (as listed, from 1): its content intent is sent, and the
		/// notification cancelled if it cancels itself; with an action title, that action's intent.</summary>
		static void TapNotification(int n, string action)
		{
			Tuple<string, Notification> note;
			lock (output)
				note = n >= 1 && n <= notifications.Count ? notifications[n - 1] : null;
			if (note == null)
				throw new CommandException("no notification " + n);
			var intent = action == null ? note.Item2.ContentIntent
				: (note.Item2.Actions ?? new List<Tuple<int, string, PendingIntent>>()).Where(a => string.Equals(a.Item2, action, StringComparison.OrdinalIgnoreCase)).Select(a => a.Item3).FirstOrDefault();
			if (intent == null)
				throw new CommandException("notification " + n + " has no " + (action == null ? "intent" : "action " + action));
			if (action == null && (note.Item2.Flags & NotificationFlags.AutoCancel) != 0) {
				lock (output)
					notifications.Remove(note);
				Print("notification cancelled: " + note.Item1);
			}
			intent.Send();
		}

		static string MenuLine(Android.Views.Menu menu)
		{
			var header = menu.HeaderTitle ?? (menu.HeaderView is Android.Widget.TextView ? ((Android.Widget.TextView)menu.HeaderView).Text : null);
			return "context menu" + (header == null ? "" : " \"" + header + "\"") + ": " + string.Join(", ", Items(menu).Select(MenuLabel));
		}

		static string MenuLabel(IMenuItem item)
		{
			var name = Android.Views.ViewDebug.IdName(item.ItemId);
			return (string.IsNullOrEmpty(name) ? "" : name + " ") + "\"" + item.Title + "\"";
		}

		static void PressDialog(string[] parts)
		{
			var dialog = TopDialog;
			if (dialog == null)
				throw new CommandException("no dialog");
			if (parts[1] == "item") {
				Need(parts, 3, "dialog item N");
				var items = dialog.ItemTexts;
				int i = Number(parts[2]);
				if (items == null || i < 1 || i > items.Count)
					throw new CommandException("the dialog has " + (items == null ? 0 : items.Count) + " item(s)");
				dialog.PressItem(i - 1);
				return;
			}
			var buttons = dialog.Buttons;
			int n = Number(parts[1]);
			if (n < 1 || n > buttons.Count)
				throw new CommandException("the dialog has " + buttons.Count + " button(s)");
			dialog.Press(buttons[n - 1].Item1);
		}

		static string DescribeScreen()
		{
			var sb = new StringBuilder();
			var activity = CurrentActivity;
			if (activity == null) {
				sb.Append("(no activity)");
			} else {
				var compat = activity as Android.Support.V7.App.AppCompatActivity;
				var title = compat != null ? compat.SupportActionBar.Title : activity.Title;
				sb.AppendLine("== " + activity.GetType().Name + (string.IsNullOrEmpty(title) ? "" : " \"" + title + "\"") + " ==");
				sb.Append(Android.Views.ViewDebug.Dump(activity.Window.DecorView).TrimEnd());
				try {
					var items = Items(activity.GetOptionsMenu(false)).ToList();
					if (items.Count > 0)
						sb.Append("\nmenu: " + string.Join(", ", items.Select(MenuLabel)));
				} catch (Exception e) {
					sb.Append("\nmenu: (" + e.Message + ")");
				}
			}
			foreach (var dialog in VisibleDialogs) {
				sb.Append("\n-- dialog " + dialog.GetType().Name + (dialog.TitleText == null ? "" : " \"" + dialog.TitleText + "\"") + " --");
				if (!string.IsNullOrEmpty(dialog.MessageText))
					sb.Append("\n" + dialog.MessageText);
				var items = dialog.ItemTexts;
				if (items != null)
					for (int i = 0; i < items.Count; i++)
						sb.Append("\n  (" + (i + 1) + ") " + items[i] + (dialog is AlertDialog && ((AlertDialog)dialog).isSingleChoice && ((AlertDialog)dialog).CheckedItem == i ? " *" : ""));
				if (dialog.Window.ContentView != null)
					sb.Append("\n" + Android.Views.ViewDebug.Dump(dialog.Window.DecorView).TrimEnd());
				var buttons = dialog.Buttons;
				if (buttons.Count > 0)
					sb.Append("\nbuttons: " + string.Join("  ", buttons.Select((b, i) => "[" + (i + 1) + "] " + b.Item2)));
			}
			if (OpenContextMenu != null)
				sb.Append("\n" + MenuLine(contextMenu));
			List<string> notes;
			lock (output)
				notes = notifications.Select((n, i) => "(" + (i + 1) + ") " + n.Item2 + (n.Item2.Actions == null ? "" : string.Concat(n.Item2.Actions.Select(a => " <" + a.Item2 + ">")))).ToList();
			if (notes.Count > 0)
				sb.Append("\nnotifications: " + string.Join(" | ", notes));
			return sb.ToString();
		}
	}
}
