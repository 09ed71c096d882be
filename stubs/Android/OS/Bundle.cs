// Part of the stand-in of Mono.Android (host): Android.OS.Bundle, a string-keyed map of values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.OS
{
	public interface IParcelable : Android.Runtime.IJavaObject, IDisposable
	{
	}

	public class Bundle : Java.Lang.Object, IParcelable
	{
		internal readonly Dictionary<string, object> Map = new Dictionary<string, object>();

		public Bundle()
		{
		}

		public Bundle(int capacity)
		{
		}

		public Bundle(Bundle b)
		{
			if (b != null)
				PutAll(b);
		}

		public int Size() { return Map.Count; }
		public bool IsEmpty { get { return Map.Count == 0; } }
		public bool ContainsKey(string key) { return key != null && Map.ContainsKey(key); }
		public void Remove(string key) { if (key != null) Map.Remove(key); }
		public void Clear() { Map.Clear(); }

		public ICollection<string> KeySet()
		{
			return Map.Keys.ToList();
		}

		public void PutAll(Bundle b)
		{
			foreach (var kv in b.Map)
				Map[kv.Key] = kv.Value;
		}

		internal void Put(string key, object value) { Map[key] = value; }

		T Read<T>(string key, T defaultValue)
		{
			object v;
			if (key != null && Map.TryGetValue(key, out v) && v is T)
				return (T)v;
			return defaultValue;
		}

		internal object Raw(string key)
		{
			object v;
			return key != null && Map.TryGetValue(key, out v) ? v : null;
		}

		/// <summary>The stored value; plain values come back wrapped so they can travel as Java objects.</summary>
		public Java.Lang.Object Get(string key)
		{
			var v = Raw(key);
			if (v == null)
				return null;
			var j = v as Java.Lang.Object;
			if (j != null)
				return j;
			if (v is string)
				return (string)v;
			if (v is int)
				return new Java.Lang.Integer((int)v);
			if (v is byte[])
				return Java.Lang.Object.FromArray((byte[])v);
			return new BoxedValue(v);
		}

		public void PutBoolean(string key, bool value) { Put(key, value); }
		public void PutInt(string key, int value) { Put(key, value); }
		public void PutLong(string key, long value) { Put(key, value); }
		public void PutFloat(string key, float value) { Put(key, value); }
		public void PutString(string key, string value) { Put(key, value); }
		public void PutParcelable(string key, IParcelable value) { Put(key, value); }
		/// <summary>
		/// This stub stores a copy, so later changes to the caller's list do not show in the
		/// bundle. Android keeps the list itself.
		/// </summary>
		public void PutIntegerArrayList(string key, IList<Java.Lang.Integer> value) { Put(key, value == null ? null : new List<Java.Lang.Integer>(value)); }

		public bool GetBoolean(string key) { return Read(key, false); }
		public bool GetBoolean(string key, bool defaultValue) { return Read(key, defaultValue); }
		public int GetInt(string key) { return Read(key, 0); }
		public int GetInt(string key, int defaultValue) { return Read(key, defaultValue); }
		public long GetLong(string key) { return GetLong(key, 0L); }
		public long GetLong(string key, long defaultValue)
		{
			var v = Raw(key);
			// This stub widens a stored int to long, whereas Android's getLong returns the default
			// when the stored value is not a Long.
			return v is long ? (long)v : v is int ? (int)v : defaultValue;
		}
		public float GetFloat(string key) { return Read(key, 0f); }
		public float GetFloat(string key, float defaultValue) { return Read(key, defaultValue); }
		public double GetDouble(string key) { return Read(key, 0d); }
		public string GetString(string key) { return Read<string>(key, null); }
		public string GetString(string key, string defaultValue) { return Read<string>(key, null) ?? defaultValue; }
		public string[] GetStringArray(string key) { return Read<string[]>(key, null); }
		public IList<Java.Lang.Integer> GetIntegerArrayList(string key) { return Read<IList<Java.Lang.Integer>>(key, null); }

		public Java.Lang.Object GetParcelable(string key)
		{
			return Raw(key) as Java.Lang.Object;
		}

		public T GetParcelable<T>(string key) where T : class
		{
			return Raw(key) as T;
		}

		public override string ToString()
		{
			return "Bundle[{" + string.Join(", ", Map.Select(kv => kv.Key + "=" + kv.Value)) + "}]";
		}
	}

	/// <summary>A plain value (string, number, array) handed out where a Java object is expected.</summary>
	public sealed class BoxedValue : Java.Lang.Object
	{
		public BoxedValue(object value)
		{
			Value = value;
		}

		public object Value { get; private set; }

		public override string ToString()
		{
			return Value == null ? "null" : Value.ToString();
		}
	}
}
