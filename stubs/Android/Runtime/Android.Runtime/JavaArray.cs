// Part of the stand-in of Mono.Android: Android.Runtime.JavaArray<T>, a Java array seen as an
// IList<T>. The items live on the stand-in's Java side (JNIEnv), under the array's handle, so
// every wrapper of the same handle sees the same items; like a Java array, its length is fixed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
	public class JavaArray<T> : Java.Lang.Object, IList<T>, IList
	{
		public JavaArray (IntPtr handle, JniHandleOwnership transfer)
			: base (handle, transfer)
		{
		}

		internal JavaArray (T[] items)
			: base (JNIEnv.NewArray<T> (items ?? new T [0]), JniHandleOwnership.TransferLocalRef)
		{
		}

		/// <summary>
		/// A handle with no array content reads as a new empty array here, so its Count is 0 and
		/// any write is lost, where Mono.Android reads the Java array itself.
		/// </summary>
		Array Items {
			get { return (JNIEnv.GetValue (Handle) as Array) ?? new T [0]; }
		}

		public static JavaArray<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			var peer = PeekObject (handle) as JavaArray<T>;
			return peer ?? new JavaArray<T> (handle, transfer);
		}

		public static IntPtr ToLocalJniHandle (IList<T> value)
		{
			if (value == null)
				return IntPtr.Zero;
			var array = value as JavaArray<T>;
			if (array != null)
				return array.Handle;
			var items = new T [value.Count];
			value.CopyTo (items, 0);
			return JNIEnv.NewArray<T> (items);
		}

		public T this [int index] {
			get { return (T) Items.GetValue (index); }
			set { Items.SetValue (value, index); }
		}

		object IList.this [int index] {
			get { return this [index]; }
			set { this [index] = (T) value; }
		}

		public int Count {
			get { return Items.Length; }
		}

		public bool IsReadOnly {
			get { return false; }
		}

		bool IList.IsFixedSize {
			get { return true; }
		}

		bool ICollection.IsSynchronized {
			get { return false; }
		}

		object ICollection.SyncRoot {
			get { return this; }
		}

		public int IndexOf (T item)
		{
			return Array.IndexOf (Items, item);
		}

		int IList.IndexOf (object value)
		{
			return Array.IndexOf (Items, value);
		}

		public bool Contains (T item)
		{
			return IndexOf (item) >= 0;
		}

		bool IList.Contains (object value)
		{
			return Array.IndexOf (Items, value) >= 0;
		}

		public void CopyTo (T[] array, int arrayIndex)
		{
			Items.CopyTo (array, arrayIndex);
		}

		void ICollection.CopyTo (Array array, int index)
		{
			Items.CopyTo (array, index);
		}

		public IEnumerator<T> GetEnumerator ()
		{
			foreach (object item in Items)
				yield return (T) item;
		}

		IEnumerator IEnumerable.GetEnumerator ()
		{
			return GetEnumerator ();
		}

		// A Java array cannot change its length.
		public void Add (T item)
		{
			throw new NotSupportedException ();
		}

		int IList.Add (object value)
		{
			throw new NotSupportedException ();
		}

		public void Insert (int index, T item)
		{
			throw new NotSupportedException ();
		}

		void IList.Insert (int index, object value)
		{
			throw new NotSupportedException ();
		}

		public bool Remove (T item)
		{
			throw new NotSupportedException ();
		}

		void IList.Remove (object value)
		{
			throw new NotSupportedException ();
		}

		public void RemoveAt (int index)
		{
			throw new NotSupportedException ();
		}

		public void Clear ()
		{
			throw new NotSupportedException ();
		}
	}
}
