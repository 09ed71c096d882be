// Part of the stand-in of Mono.Android (host): the console commands that stand for the system and
// the phone's other apps: intents sent to the app (start, broadcast), the address book (contact)
// and the answer of a file or image picker (pick; `back` cancels it).
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Provider;

namespace Android.Host
{
	public static partial class AppHost
	{
		/// <summary>An intent as another app or the system sends it, from the words after the verb:
		/// -a ACTION, -d URI, -t TYPE, -n CLASS, -e KEY TEXT, --ei KEY NUMBER (as Android's `am`).</summary>
		static Intent ParseIntent(string[] parts, string usage)
		{
			var words = Words(parts);
			var intent = new Intent();
			for (int i = 0; i < words.Length; i++) {
				var option = words[i];
				Need(words, i + (option == "-e" || option == "--ei" ? 3 : 2), usage);
				var value = words[++i];
				switch (option) {
				case "-a": intent.Action = value; break;
				case "-d": intent.Data = Android.Net.Uri.Parse(value); break;
				case "-t": intent.Type = value; break;
				case "-e": intent.PutExtra(value, words[++i]); break;
				case "--ei": intent.PutExtra(value, Number(words[++i])); break;
				case "-n":
					var c = components.FirstOrDefault(x => x.Type.Name == value || x.Type.FullName == value);
					if (c == null)
						throw new CommandException("the app has no activity, service or receiver " + value);
					intent.Component = c.Type;
					break;
				default:
					throw new CommandException("usage: " + usage);
				}
			}
			if (intent.Action == null && intent.Component == null)
				throw new CommandException("usage: " + usage);
			return intent;
		}

		static string[] Words(string[] parts)
		{
			return string.Join(" ", parts.Skip(1)).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>Starts an activity of the app from outside it, as the phone's contacts app or the system does.</summary>
		static void StartFromOutside(string[] parts)
		{
			var intent = ParseIntent(parts, "start -a ACTION [-d URI] [-t TYPE] [-n CLASS] [-e KEY TEXT] [--ei KEY N]");
			try {
				StartActivity(Application, intent.AddFlags(ActivityFlags.NewTask), -1, null);
			} catch (ActivityNotFoundException e) {
				throw new CommandException(e.Message);
			}
		}

		static void Broadcast(string[] parts)
		{
			var intent = ParseIntent(parts, "broadcast -a ACTION [-n CLASS] [-e KEY TEXT] [--ei KEY N]");
			Print("broadcast: " + intent);
			Deliver(intent, false);
		}

		/// <summary>"contact NAME NUMBER" adds a person to the address book as the phone's contacts app
		/// does (a raw contact of no account, changed by the user, with a name and a mobile number);
		/// "contact" lists the address book.</summary>
		static void Contact(string[] parts)
		{
			var words = Words(parts);
			var resolver = Application.ContentResolver;
			if (words.Length == 0) {
				var rows = resolver.Query(ContactsContract.Data.ContentUri, null, null, null, null);
				while (rows.MoveToNext())
					Print("contact data " + Column(rows, "_id") + ": raw contact " + Column(rows, "raw_contact_id") + " " + Column(rows, "mimetype") + " " + Column(rows, "data1"));
				return;
			}
			Need(words, 2, "contact NAME NUMBER");
			var raw = new ContentValues();
			raw.Put("dirty", 1);
			long id = ContentUris.ParseId(resolver.Insert(ContactsContract.RawContacts.ContentUri, raw));
			var name = new ContentValues();
			name.Put("raw_contact_id", id);
			name.Put("mimetype", "vnd.android.cursor.item/name");
			name.Put("data1", string.Join(" ", words.Take(words.Length - 1)));
			resolver.Insert(ContactsContract.Data.ContentUri, name);
			var phone = new ContentValues();
			phone.Put("raw_contact_id", id);
			phone.Put("mimetype", "vnd.android.cursor.item/phone_v2");
			phone.Put("data1", words.Last());
			phone.Put("data2", 2);
			resolver.Insert(ContactsContract.Data.ContentUri, phone);
			Print("contact: raw contact " + id + " " + name.Values["data1"] + " " + words.Last());
		}

		/// <summary>Answers the picker the app waits on with a file of this machine, as the system picker
		/// would: the file:// uri of PATH (relative to the current folder), its type from its name.</summary>
		static void Pick(string[] parts)
		{
			Need(parts, 2, "pick PATH");
			var path = Path.GetFullPath(string.Join(" ", parts.Skip(1)));
			if (!File.Exists(path))
				throw new CommandException("no file " + path);
			var answer = pendingPick;
			if (answer == null)
				throw new CommandException("no picker is waiting");
			pendingPick = null;
			var uri = Android.Net.Uri.FromFile(new Java.IO.File(path));
			answer(Result.Ok, new Intent().SetDataAndType(uri, Application.ContentResolver.GetType(uri)));
		}

		static string Column(Android.Database.ICursor rows, string name)
		{
			int i = rows.GetColumnIndex(name);
			return i < 0 ? "" : rows.GetString(i);
		}
	}
}
