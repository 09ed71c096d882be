// Part of the stand-in of Mono.Android (host): Android.Content.ContentResolver and the provider
// operations. Files are reached by file:// uris, their streams locking nothing (as on Android); the
// phone's address book is a small in-memory contacts provider (tables raw_contacts and data, column
// names in any case as in SQLite) answering equality selections ("a=? AND b=1").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Accounts;
using Android.Database;
using Android.OS;

namespace Android.Content
{
	public sealed class ContentValues : Java.Lang.Object
	{
		internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

		public ContentValues()
		{
		}

		public ContentValues(ContentValues from)
		{
			foreach (var kv in from.Values)
				Values[kv.Key] = kv.Value;
		}

		public void Put(string key, string value) { Values[key] = value; }
		/// <summary>
		/// An int is stored as a long here, so it reads back as a long, unlike Android, which keeps
		/// an Integer.
		/// </summary>
		public void Put(string key, int value) { Values[key] = (long)value; }
		public void Put(string key, long value) { Values[key] = value; }
		/// <summary>
		/// A bool is stored as 1L or 0L here, unlike Android, which keeps a Boolean.
		/// </summary>
		public void Put(string key, bool value) { Values[key] = value ? 1L : 0L; }
		public void Put(string key, double value) { Values[key] = value; }
		public void Put(string key, byte[] value) { Values[key] = value; }
		public void Remove(string key) { Values.Remove(key); }
		public void Clear() { Values.Clear(); }
		public int Size() { return Values.Count; }
		public bool ContainsKey(string key) { return Values.ContainsKey(key); }
		public ICollection<string> KeySet() { return Values.Keys.ToList(); }
	}

	public static class ContentUris
	{
		public static Android.Net.Uri WithAppendedId(Android.Net.Uri contentUri, long id)
		{
			return contentUri.BuildUpon().AppendEncodedPath(id.ToString(CultureInfo.InvariantCulture)).Build();
		}

		public static long ParseId(Android.Net.Uri contentUri)
		{
			long id;
			// Any last segment that is not a number gives -1 here, unlike Android, which throws
			// NumberFormatException and gives -1 only when there is no last segment.
			return long.TryParse(contentUri.LastPathSegment, out id) ? id : -1;
		}
	}

	public class ContentProviderResult : Java.Lang.Object
	{
		internal ContentProviderResult(Android.Net.Uri uri, int count)
		{
			Uri = uri;
			Count = count;
		}

		public Android.Net.Uri Uri { get; private set; }
		public int Count { get; private set; }
	}

	public class ContentProviderOperation : Java.Lang.Object
	{
		internal enum Kind { Insert, Update, Delete }

		internal Kind Type;
		internal Android.Net.Uri Uri;
		internal ContentValues Values;
		internal Dictionary<string, int> BackReferences = new Dictionary<string, int>();
		internal string Selection;
		internal string[] SelectionArgs;
		internal bool YieldAllowed;

		public static Builder NewInsert(Android.Net.Uri uri) { return new Builder(Kind.Insert, uri); }
		public static Builder NewUpdate(Android.Net.Uri uri) { return new Builder(Kind.Update, uri); }
		public static Builder NewDelete(Android.Net.Uri uri) { return new Builder(Kind.Delete, uri); }

		public class Builder : Java.Lang.Object
		{
			readonly ContentProviderOperation op = new ContentProviderOperation();

			internal Builder(Kind kind, Android.Net.Uri uri)
			{
				op.Type = kind;
				op.Uri = uri;
				op.Values = new ContentValues();
			}

			public Builder WithValues(ContentValues values)
			{
				foreach (var kv in values.Values)
					op.Values.Values[kv.Key] = kv.Value;
				return this;
			}

			public Builder WithValueBackReference(string key, int previousResult)
			{
				op.BackReferences[key] = previousResult;
				return this;
			}

			public Builder WithYieldAllowed(bool yieldAllowed)
			{
				op.YieldAllowed = yieldAllowed;
				return this;
			}

			public ContentProviderOperation Build()
			{
				// Every call returns the same operation, so builder calls made after Build still
				// change it, unlike Android, which builds a new operation each time.
				return op;
			}
		}
	}

	public class ContentResolver : Java.Lang.Object
	{

		internal static readonly ContentResolver Instance = new ContentResolver();

		readonly List<Tuple<Android.Net.Uri, bool, ContentObserver>> observers = new List<Tuple<Android.Net.Uri, bool, ContentObserver>>();

		ContentResolver()
		{
		}

		static string LocalPath(Android.Net.Uri uri)
		{
			if (uri.Scheme == "file" || uri.Scheme == null)
				return uri.Path;
			throw new Java.IO.FileNotFoundException("No content provider: " + uri);
		}

		public Stream OpenInputStream(Android.Net.Uri uri)
		{
			var path = LocalPath(uri);
			if (!File.Exists(path))
				throw new Java.IO.FileNotFoundException(path);
			return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
		}

		public Stream OpenOutputStream(Android.Net.Uri uri)
		{
			return new FileStream(LocalPath(uri), FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
		}

		public ParcelFileDescriptor OpenFileDescriptor(Android.Net.Uri uri, string mode)
		{
			var path = LocalPath(uri);
			if (mode == "r" && !File.Exists(path))
				throw new Java.IO.FileNotFoundException(path);
			return new ParcelFileDescriptor(path, mode);
		}

		public string GetType(Android.Net.Uri uri)
		{
			var ext = Path.GetExtension(uri.Path ?? "").TrimStart('.');
			// The type is guessed from the path's extension for any uri here, unlike Android,
			// which asks the uri's provider and gives null for a file uri.
			return ext.Length == 0 ? null : Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(ext.ToLowerInvariant());
		}

		public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
		{
			// The uri's authority and sortOrder are ignored here: every query reads the contacts
			// tables and rows come back in insertion order, unlike Android.
			return ContactsProvider.Instance.Query(uri, projection, selection, selectionArgs);
		}

		public Android.Net.Uri Insert(Android.Net.Uri uri, ContentValues values)
		{
			var result = ContactsProvider.Instance.Insert(uri, values);
			NotifyChange(uri, null);
			return result;
		}

		public int Update(Android.Net.Uri uri, ContentValues values, string where, string[] selectionArgs)
		{
			int n = ContactsProvider.Instance.Update(uri, values, where, selectionArgs);
			NotifyChange(uri, null);
			return n;
		}

		public int Delete(Android.Net.Uri uri, string where, string[] selectionArgs)
		{
			int n = ContactsProvider.Instance.Delete(uri, where, selectionArgs);
			NotifyChange(uri, null);
			return n;
		}

		public ContentProviderResult[] ApplyBatch(string authority, IList<ContentProviderOperation> operations)
		{
			if (authority != Android.Provider.ContactsContract.Authority)
				throw new OperationApplicationException("Unknown authority " + authority);
			var results = ContactsProvider.Instance.Apply(operations);
			if (operations.Count > 0)
				NotifyChange(Android.Provider.ContactsContract.Data.ContentUri, null);
			return results;
		}

		public void RegisterContentObserver(Android.Net.Uri uri, bool notifyForDescendents, ContentObserver observer)
		{
			lock (observers)
				observers.Add(Tuple.Create(uri, notifyForDescendents, observer));
		}

		public void NotifyChange(Android.Net.Uri uri, ContentObserver observer)
		{
			var table = ContactsProvider.TableOf(uri);
			List<ContentObserver> hit;
			lock (observers)
				hit = observers.Where(o => o.Item3 != observer && (ContactsProvider.TableOf(o.Item1) == table || o.Item2 && uri.ToString().StartsWith(o.Item1.ToString().Split('?')[0], StringComparison.Ordinal))).Select(o => o.Item3).Distinct().ToList();
			foreach (var o in hit)
				o.DispatchChange(false);
		}

		#region Sync framework

		public static void SetIsSyncable(Account account, string authority, int syncable)
		{
			Host.SyncScheduler.SetSyncable(account, authority, syncable > 0);
		}

		public static void SetSyncAutomatically(Account account, string authority, bool sync)
		{
			Host.SyncScheduler.SetAutomatic(account, authority, sync);
		}

		public static void AddPeriodicSync(Account account, string authority, Bundle extras, long pollFrequency)
		{
			Host.SyncScheduler.AddPeriodic(account, authority, extras, pollFrequency);
		}

		#endregion
	}

	/// <summary>The address book: rows are dictionaries of column to value, with "_id" numbered per table.</summary>
	internal sealed class ContactsProvider
	{
		internal static readonly ContactsProvider Instance = new ContactsProvider();

		readonly Dictionary<string, List<Dictionary<string, object>>> tables = new Dictionary<string, List<Dictionary<string, object>>>();
		readonly Dictionary<string, long> nextId = new Dictionary<string, long>();

		internal static string TableOf(Android.Net.Uri uri)
		{
			var segs = uri.PathSegments;
			return segs.Count == 0 ? "" : segs[0];
		}

		static long? IdOf(Android.Net.Uri uri)
		{
			var segs = uri.PathSegments;
			long id;
			return segs.Count > 1 && long.TryParse(segs[1], out id) ? id : (long?)null;
		}

		List<Dictionary<string, object>> Table(string name)
		{
			List<Dictionary<string, object>> t;
			if (!tables.TryGetValue(name, out t)) {
				tables[name] = t = new List<Dictionary<string, object>>();
				nextId[name] = 1;
			}
			return t;
		}

		static string Text(object v)
		{
			return v == null ? null : Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		/// <summary>Selection of "col=? AND col='x' AND col=1" terms; an empty selection matches everything.</summary>
		static Func<Dictionary<string, object>, bool> Filter(Android.Net.Uri uri, string selection, string[] args)
		{
			var terms = new List<Tuple<string, string>>();
			var id = IdOf(uri);
			if (id.HasValue)
				terms.Add(Tuple.Create("_id", id.Value.ToString(CultureInfo.InvariantCulture)));
			int arg = 0;
			if (!string.IsNullOrWhiteSpace(selection)) {
				foreach (var term in System.Text.RegularExpressions.Regex.Split(selection, @"\s+AND\s+", System.Text.RegularExpressions.RegexOptions.IgnoreCase)) {
					int eq = term.IndexOf('=');
					if (eq < 0)
						throw new Java.Lang.IllegalArgumentException("Unsupported selection: " + selection);
					var col = term.Substring(0, eq).Trim();
					var val = term.Substring(eq + 1).Trim();
					if (val == "?")
						val = args[arg++];
					else if (val.StartsWith("'") && val.EndsWith("'"))
						val = val.Substring(1, val.Length - 2);
					terms.Add(Tuple.Create(col, val));
				}
			}
			return row => terms.All(t => {
				object v;
				return row.TryGetValue(t.Item1, out v) && Text(v) == t.Item2;
			});
		}

		public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs)
		{
			lock (this) {
				var rows = Table(TableOf(uri)).Where(Filter(uri, selection, selectionArgs)).ToList();
				// The data view shows each row's contact name (its name row's data1) as display_name.
				if (TableOf(uri) == "data")
					rows = rows.Select(r => new Dictionary<string, object>(r, StringComparer.OrdinalIgnoreCase) { ["display_name"] = Table("data").Where(n => Text(n["raw_contact_id"]) == Text(r["raw_contact_id"]) && Text(n["mimetype"]) == "vnd.android.cursor.item/name").Select(n => n["data1"]).FirstOrDefault() }).ToList();
				var columns = projection ?? rows.SelectMany(r => r.Keys).Distinct().ToArray();
				var cursor = new MatrixCursor(columns);
				foreach (var r in rows)
					cursor.AddRow(columns.Select(c => { object v; return r.TryGetValue(c, out v) ? v : null; }).ToArray());
				return cursor;
			}
		}

		public Android.Net.Uri Insert(Android.Net.Uri uri, ContentValues values)
		{
			lock (this) {
				var name = TableOf(uri);
				var t = Table(name);
				long id = nextId[name]++;
				var row = new Dictionary<string, object>(values.Values, StringComparer.OrdinalIgnoreCase);
				row["_id"] = id;
				if (!row.ContainsKey("dirty"))
					row["dirty"] = 0L;
				if (!row.ContainsKey("deleted"))
					row["deleted"] = 0L;
				if (!row.ContainsKey("version"))
					row["version"] = 1L;
				t.Add(row);
				return ContentUris.WithAppendedId(Android.Net.Uri.Parse(uri.ToString().Split('?')[0].Split('#')[0]), id);
			}
		}

		public int Update(Android.Net.Uri uri, ContentValues values, string where, string[] args)
		{
			lock (this) {
				var rows = Table(TableOf(uri)).Where(Filter(uri, where, args)).ToList();
				foreach (var r in rows) {
					foreach (var kv in values.Values)
						r[kv.Key] = kv.Value;
					object v;
					r["version"] = (r.TryGetValue("version", out v) && v is long ? (long)v : 0L) + 1;
				}
				return rows.Count;
			}
		}

		public int Delete(Android.Net.Uri uri, string where, string[] args)
		{
			lock (this) {
				var name = TableOf(uri);
				var filter = Filter(uri, where, args);
				var t = Table(name);
				var gone = t.Where(filter).ToList();
				t.RemoveAll(r => gone.Contains(r));
				if (name == "raw_contacts") {
					var ids = gone.Select(r => Text(r["_id"])).ToList();
					Table("data").RemoveAll(r => { object v; return r.TryGetValue("raw_contact_id", out v) && ids.Contains(Text(v)); });
				}
				return gone.Count;
			}
		}

		public ContentProviderResult[] Apply(IList<ContentProviderOperation> operations)
		{
			lock (this) {
				var results = new ContentProviderResult[operations.Count];
				for (int i = 0; i < operations.Count; i++) {
					var op = operations[i];
					var values = new ContentValues(op.Values);
					foreach (var br in op.BackReferences) {
						var prior = results[br.Value];
						values.Values[br.Key] = prior.Uri != null ? ContentUris.ParseId(prior.Uri) : (long)prior.Count;
					}
					switch (op.Type) {
					case ContentProviderOperation.Kind.Insert:
						results[i] = new ContentProviderResult(Insert(op.Uri, values), 1);
						break;
					case ContentProviderOperation.Kind.Update:
						results[i] = new ContentProviderResult(null, Update(op.Uri, values, op.Selection, op.SelectionArgs));
						break;
					default:
						results[i] = new ContentProviderResult(null, Delete(op.Uri, op.Selection, op.SelectionArgs));
						break;
					}
				}
				return results;
			}
		}
	}
}
