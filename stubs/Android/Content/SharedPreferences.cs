// Part of the stand-in of Mono.Android (host): Android.Content.ISharedPreferences, kept as one XML
// file per name under <data folder>/shared_prefs, as Android does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Content
{
	public interface ISharedPreferencesOnSharedPreferenceChangeListener : IJavaObject, IDisposable
	{
		void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key);
	}

	public interface ISharedPreferences : IJavaObject, IDisposable
	{
		IDictionary<string, object> All { get; }
		bool Contains(string key);
		ISharedPreferencesEditor Edit();
		bool GetBoolean(string key, bool defValue);
		float GetFloat(string key, float defValue);
		int GetInt(string key, int defValue);
		long GetLong(string key, long defValue);
		string GetString(string key, string defValue);
		ICollection<string> GetStringSet(string key, ICollection<string> defValues);
		void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
		void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
	}

	public interface ISharedPreferencesEditor : IJavaObject, IDisposable
	{
		void Apply();
		ISharedPreferencesEditor Clear();
		bool Commit();
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor PutFloat(string key, float value);
		ISharedPreferencesEditor PutInt(string key, int value);
		ISharedPreferencesEditor PutLong(string key, long value);
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);
		ISharedPreferencesEditor Remove(string key);
	}

	internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();

		readonly string path;
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		/// <summary>
		/// Listeners are held by strong references, whereas Android keeps them in a weak map, so a
		/// listener referenced nowhere else can stop hearing changes there but not here.
		/// </summary>
		readonly List<ISharedPreferencesOnSharedPreferenceChangeListener> listeners = new List<ISharedPreferencesOnSharedPreferenceChangeListener>();

		public static SharedPreferences Get(string name)
		{
			lock (open) {
				SharedPreferences p;
				if (!open.TryGetValue(name, out p))
					open[name] = p = new SharedPreferences(Path.Combine(Host.AppHost.Folder("shared_prefs"), name + ".xml"));
				return p;
			}
		}

		internal static void CloseAll()
		{
			lock (open)
				open.Clear();
		}

		SharedPreferences(string path)
		{
			this.path = path;
			if (!File.Exists(path))
				return;
			foreach (var e in XDocument.Load(path).Root.Elements()) {
				var key = (string)e.Attribute("name");
				var v = (string)e.Attribute("value");
				switch (e.Name.LocalName) {
				case "string": values[key] = e.Value; break;
				case "boolean": values[key] = bool.Parse(v); break;
				case "int": values[key] = int.Parse(v, CultureInfo.InvariantCulture); break;
				case "long": values[key] = long.Parse(v, CultureInfo.InvariantCulture); break;
				case "float": values[key] = float.Parse(v, CultureInfo.InvariantCulture); break;
				case "set": values[key] = e.Elements("string").Select(s => s.Value).ToList(); break;
				}
			}
		}

		T Read<T>(string key, T defValue)
		{
			lock (values) {
				object v;
				// A stored value of another type gives the default, whereas Android throws
				// ClassCastException.
				return key != null && values.TryGetValue(key, out v) && v is T ? (T)v : defValue;
			}
		}

		public IDictionary<string, object> All { get { lock (values) return new Dictionary<string, object>(values); } }
		public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
		public bool GetBoolean(string key, bool defValue) { return Read(key, defValue); }
		public float GetFloat(string key, float defValue) { return Read(key, defValue); }
		public int GetInt(string key, int defValue) { return Read(key, defValue); }
		public long GetLong(string key, long defValue) { return Read(key, defValue); }
		public string GetString(string key, string defValue) { return Read(key, defValue); }
		public ICollection<string> GetStringSet(string key, ICollection<string> defValues) { var l = Read<List<string>>(key, null); return l == null ? defValues : l.ToList(); }

		public void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener)
		{
			lock (listeners)
				if (!listeners.Contains(listener))
					listeners.Add(listener);
		}

		public void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener)
		{
			lock (listeners)
				listeners.Remove(listener);
		}

		public ISharedPreferencesEditor Edit()
		{
			return new Editor(this);
		}

		void Save()
		{
			XElement root;
			lock (values) {
				root = new XElement("map", values.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => {
					var o = kv.Value;
					if (o is string)
						return new XElement("string", new XAttribute("name", kv.Key), (string)o);
					if (o is List<string>)
						return new XElement("set", new XAttribute("name", kv.Key), ((List<string>)o).Select(s => new XElement("string", s)));
					string type = o is bool ? "boolean" : o is int ? "int" : o is long ? "long" : "float";
					var text = o is bool ? ((bool)o ? "true" : "false") : Convert.ToString(o, CultureInfo.InvariantCulture);
					return new XElement(type, new XAttribute("name", kv.Key), new XAttribute("value", text));
				}));
			}
			lock (this) {
				var tmp = path + ".tmp";
				new XDocument(root).Save(tmp);
				File.Move(tmp, path, true);
			}
		}

		sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			readonly SharedPreferences prefs;
			readonly Dictionary<string, object> changes = new Dictionary<string, object>();
			readonly HashSet<string> removed = new HashSet<string>();
			bool clear;

			public Editor(SharedPreferences prefs)
			{
				this.prefs = prefs;
			}

			ISharedPreferencesEditor Put(string key, object value)
			{
				lock (changes) {
					if (value == null) {
						changes.Remove(key);
						removed.Add(key);
					} else {
						changes[key] = value;
						removed.Remove(key);
					}
				}
				return this;
			}

			public ISharedPreferencesEditor PutBoolean(string key, bool value) { return Put(key, value); }
			public ISharedPreferencesEditor PutFloat(string key, float value) { return Put(key, value); }
			public ISharedPreferencesEditor PutInt(string key, int value) { return Put(key, value); }
			public ISharedPreferencesEditor PutLong(string key, long value) { return Put(key, value); }
			public ISharedPreferencesEditor PutString(string key, string value) { return Put(key, value); }
			public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values) { return Put(key, values == null ? null : values.ToList()); }
			public ISharedPreferencesEditor Remove(string key) { return Put(key, null); }

			public ISharedPreferencesEditor Clear()
			{
				clear = true;
				return this;
			}

			public bool Commit()
			{
				var changed = new List<string>();
				lock (prefs.values) {
					if (clear)
						prefs.values.Clear();
					lock (changes) {
						foreach (var key in removed)
							if (prefs.values.Remove(key))
								changed.Add(key);
						foreach (var kv in changes) {
							object old;
							if (!prefs.values.TryGetValue(kv.Key, out old) || !Equals(old, kv.Value))
								changed.Add(kv.Key);
							prefs.values[kv.Key] = kv.Value;
						}
						changes.Clear();
						removed.Clear();
					}
					clear = false;
				}
				prefs.Save();
				if (changed.Count > 0)
					prefs.Notify(changed);
				// This always returns true, and a failed write throws instead, whereas Android's
				// commit returns false.
				return true;
			}

			public void Apply()
			{
				// This writes to disk before returning, just like Commit, whereas Android's apply
				// updates memory at once and writes to disk in the background.
				Commit();
			}
		}

		/// <summary>Listeners hear of changes on the main thread, as on Android.</summary>
		void Notify(List<string> keys)
		{
			ISharedPreferencesOnSharedPreferenceChangeListener[] copy;
			lock (listeners)
				copy = listeners.ToArray();
			if (copy.Length == 0)
				return;
			Action notify = () => {
				foreach (var key in keys)
					foreach (var l in copy)
						l.OnSharedPreferenceChanged(this, key);
			};
			var main = Android.OS.Looper.MainLooper;
			if (main == null || main.IsCurrentThread)
				notify();
			else
				new Android.OS.Handler(main).Post(notify);
		}
	}
}
