// Part of the stand-in of Mono.Android: Java.Lang.Object, the base of every class with a Java
// peer. Without a Java VM the peer is a handle from JNIEnv: a managed subclass made with new gets
// a fresh one, a binding class gets the one its constructor obtained (NewObject and the like).
// The peers are remembered by handle, so GetObject gives back the same object for a handle.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Object", DoNotGenerateAcw = true)]
	public partial class Object : IJavaObject, IDisposable
	{
		static readonly Dictionary<IntPtr, WeakReference> peers = new Dictionary<IntPtr, WeakReference> ();
		static int registrations;

		IntPtr handle;

		public Object ()
		{
			SetHandle (JNIEnv.NewHandle (null), JniHandleOwnership.TransferLocalRef);
		}

		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			SetHandle (handle, transfer);
		}

		public IntPtr Handle {
			get { return handle; }
		}

		protected virtual IntPtr ThresholdClass {
			get { return JNIEnv.FindClass ("java/lang/Object"); }
		}

		protected virtual Type ThresholdType {
			get { return typeof (Object); }
		}

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			Unregister (handle, this);
			handle = value;
			Register (handle, this);
		}

		#region Peers

		internal static void Register (IntPtr handle, IJavaObject peer)
		{
			if (handle == IntPtr.Zero)
				return;
			lock (peers) {
				WeakReference known;
				// A handle keeps the first live peer it was given; later wrappers only borrow it.
				if (peers.TryGetValue (handle, out known) && known.Target != null)
					return;
				peers [handle] = new WeakReference (peer);
				// Now and then forget the handles whose peers were collected.
				if (++registrations % 4096 == 0) {
					var dead = new List<IntPtr> ();
					foreach (var entry in peers)
						if (entry.Value.Target == null)
							dead.Add (entry.Key);
					foreach (IntPtr h in dead)
						peers.Remove (h);
				}
			}
		}

		internal static void Unregister (IntPtr handle, IJavaObject peer)
		{
			if (handle == IntPtr.Zero)
				return;
			lock (peers) {
				WeakReference known;
				if (peers.TryGetValue (handle, out known) && (known.Target == peer || known.Target == null))
					peers.Remove (handle);
			}
		}

		/// <summary>
		/// The live managed peer of a handle, or null.
		/// </summary>
		internal static IJavaObject PeekObject (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			lock (peers) {
				WeakReference known;
				return peers.TryGetValue (handle, out known) ? known.Target as IJavaObject : null;
			}
		}

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer)
			where T : class, IJavaObject
		{
			if (handle == IntPtr.Zero)
				return null;
			var peer = PeekObject (handle) as T;
			if (peer != null)
				return peer;
			return Wrap (typeof (T), handle, transfer) as T;
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer)
			where T : class, IJavaObject
		{
			return GetObject<T> (handle, transfer);
		}

		/// <summary>
		/// Makes a wrapper of type (or of its invoker, for an interface or abstract class) around a
		/// handle that has no peer of that type. Null when there is no such wrapper class.
		/// </summary>
		static IJavaObject Wrap (Type type, IntPtr handle, JniHandleOwnership transfer)
		{
			if (JNIEnv.GetValue (handle) is string && type.IsAssignableFrom (typeof (String)))
				type = typeof (String);
			if (type.IsInterface || type.IsAbstract)
				type = FindInvoker (type);
			if (type == null || type.IsAbstract || type.ContainsGenericParameters)
				return null;
			var ctor = type.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
					null, new [] { typeof (IntPtr), typeof (JniHandleOwnership) }, null);
			if (ctor == null)
				return null;
			return (IJavaObject) ctor.Invoke (new object [] { handle, transfer });
		}

		static Type FindInvoker (Type type)
		{
			string name = null;
			var attrs = type.GetCustomAttributes (typeof (RegisterAttribute), false);
			if (attrs.Length > 0)
				name = ((RegisterAttribute) attrs [0]).Connector;
			if (string.IsNullOrEmpty (name))
				name = type.FullName + "Invoker";
			return type.Assembly.GetType (name);
		}

		#endregion

		#region Arrays

		public static Object FromArray<T> (T[] value)
		{
			return value == null ? null : new JavaArray<T> (value);
		}

		public T[] ToArray<T> ()
		{
			var items = (System.Collections.IList) (this as System.Collections.IList) ?? (JNIEnv.GetValue (handle) as Array);
			if (items == null)
				return null;
			var result = new T [items.Count];
			for (int i = 0; i < result.Length; i++)
				result [i] = (T) items [i];
			return result;
		}

		#endregion

		#region Conversions

		public static implicit operator Object (string value)
		{
			return value == null ? null : new String (value);
		}

		public static implicit operator Object (int value)
		{
			return new Integer (value);
		}

		public static implicit operator Object (long value)
		{
			return new Long (value);
		}

		public static implicit operator Object (bool value)
		{
			return new Boolean (value);
		}

		/// <summary>
		/// The value of a boxed Java number (a null object is 0 or false, as the app expects); anything
		/// else is not a number.
		/// </summary>
		public static explicit operator int (Object value)
		{
			var number = value as Number;
			if (number == null)
				return value == null ? default (int) : throw new InvalidCastException ("Unable to convert " + value.GetType ().FullName + " to int.");
			return number.IntValue ();
		}

		public static explicit operator long (Object value)
		{
			var number = value as Number;
			if (number == null)
				return value == null ? default (long) : throw new InvalidCastException ("Unable to convert " + value.GetType ().FullName + " to long.");
			return number.LongValue ();
		}

		public static explicit operator bool (Object value)
		{
			var box = value as Boolean;
			if (box == null)
				return value == null ? default (bool) : throw new InvalidCastException ("Unable to convert " + value.GetType ().FullName + " to bool.");
			return box.BooleanValue ();
		}

		public static explicit operator string (Object value)
		{
			return value == null ? null : value.ToString ();
		}

		public static explicit operator byte[] (Object value)
		{
			return value == null ? null : value.ToArray<byte> ();
		}

		public static explicit operator Object[] (Object value)
		{
			return value == null ? null : value.ToArray<Object> ();
		}

		#endregion

		public virtual bool Equals (Object obj)
		{
			return ReferenceEquals (this, obj) || (obj != null && handle != IntPtr.Zero && handle == obj.handle);
		}

		/// <summary>
		/// As Java's Object.toString: the class name and an identity number.
		/// </summary>
		public override string ToString ()
		{
			return GetType ().FullName + "@" + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this).ToString ("x");
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			if (handle == IntPtr.Zero)
				return;
			Unregister (handle, this);
			handle = IntPtr.Zero;
		}
	}
}
