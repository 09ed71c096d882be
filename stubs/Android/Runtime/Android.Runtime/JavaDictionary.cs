// Part of the stand-in of Mono.Android: Android.Runtime.JavaDictionary<K,V>, a java.util.Map
// seen as an IDictionary<K,V>. The entries live on the stand-in's Java side (JNIEnv), under the
// map's handle, so every wrapper of the same handle sees the same entries.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
	public class JavaDictionary<K, V> : Java.Lang.Object, IDictionary<K, V>
	{
		public JavaDictionary (IntPtr handle, JniHandleOwnership transfer)
			: base (handle, transfer)
		{
		}

		public JavaDictionary ()
			: base (JNIEnv.NewHandle (new Dictionary<K, V> ()), JniHandleOwnership.TransferLocalRef)
		{
		}

		public JavaDictionary (IDictionary<K, V> items)
			: base (JNIEnv.NewHandle (new Dictionary<K, V> (items)), JniHandleOwnership.TransferLocalRef)
		{
		}

		/// <summary>
		/// A handle with no map content gets a new empty map stored under it on first use, where
		/// Mono.Android reads the entries of the Java map.
		/// </summary>
		Dictionary<K, V> Map {
			get {
				var map = JNIEnv.GetValue (Handle) as Dictionary<K, V>;
				if (map == null) {
					map = new Dictionary<K, V> ();
					JNIEnv.SetValue (Handle, map);
				}
				return map;
			}
		}

		public static IDictionary<K, V> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			var peer = PeekObject (handle) as JavaDictionary<K, V>;
			return peer ?? new JavaDictionary<K, V> (handle, transfer);
		}

		public static IntPtr ToLocalJniHandle (IDictionary<K, V> dictionary)
		{
			if (dictionary == null)
				return IntPtr.Zero;
			var java = dictionary as JavaDictionary<K, V>;
			if (java != null)
				return java.Handle;
			return JNIEnv.NewHandle (new Dictionary<K, V> (dictionary));
		}

		public V this [K key] {
			get {
				V value;
				return Map.TryGetValue (key, out value) ? value : default (V);
			}
			set { Map [key] = value; }
		}

		public ICollection<K> Keys {
			get { return Map.Keys; }
		}

		public ICollection<V> Values {
			get { return Map.Values; }
		}

		public int Count {
			get { return Map.Count; }
		}

		public bool IsReadOnly {
			get { return false; }
		}

		public void Add (K key, V value)
		{
			Map.Add (key, value);
		}

		public void Add (KeyValuePair<K, V> item)
		{
			Map.Add (item.Key, item.Value);
		}

		public bool ContainsKey (K key)
		{
			return Map.ContainsKey (key);
		}

		public bool Contains (KeyValuePair<K, V> item)
		{
			return ((ICollection<KeyValuePair<K, V>>) Map).Contains (item);
		}

		public bool Remove (K key)
		{
			return Map.Remove (key);
		}

		public bool Remove (KeyValuePair<K, V> item)
		{
			return ((ICollection<KeyValuePair<K, V>>) Map).Remove (item);
		}

		public bool TryGetValue (K key, out V value)
		{
			return Map.TryGetValue (key, out value);
		}

		public void Clear ()
		{
			Map.Clear ();
		}

		public void CopyTo (KeyValuePair<K, V>[] array, int arrayIndex)
		{
			((ICollection<KeyValuePair<K, V>>) Map).CopyTo (array, arrayIndex);
		}

		public IEnumerator<KeyValuePair<K, V>> GetEnumerator ()
		{
			return Map.GetEnumerator ();
		}

		IEnumerator IEnumerable.GetEnumerator ()
		{
			return GetEnumerator ();
		}
	}
}
