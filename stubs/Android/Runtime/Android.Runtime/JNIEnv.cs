// Part of the stand-in of Mono.Android: Android.Runtime.JNIEnv without a Java VM.
// A handle is a number handed out once. What a handle holds on the "Java side" is kept here:
// the text of a string, the items of an array, the entries of a map, or nothing for a plain
// object. Classes, method and field IDs are handles given once per name, and fields keep what
// is stored in them. Java methods do not exist, so every Call*Method succeeds and returns the
// default of its type (a null handle for objects). Nothing here throws for a missing VM.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
	public static class JNIEnv
	{
		static readonly object gate = new object ();
		static long lastHandle;

		// Java-side content of string, array and map handles.
		static readonly Dictionary<IntPtr, object> values = new Dictionary<IntPtr, object> ();
		// Class, method and field IDs by their names.
		static readonly Dictionary<string, IntPtr> ids = new Dictionary<string, IntPtr> ();
		static readonly Dictionary<IntPtr, string> classNames = new Dictionary<IntPtr, string> ();
		// Field contents, by (object or class handle, field ID).
		static readonly Dictionary<KeyValuePair<IntPtr, IntPtr>, object> fields = new Dictionary<KeyValuePair<IntPtr, IntPtr>, object> ();
		// How many fields refer to a handle; such a handle outlives DeleteLocalRef.
		static readonly Dictionary<IntPtr, int> pins = new Dictionary<IntPtr, int> ();

		internal static IntPtr NewHandle (object value)
		{
			lock (gate) {
				IntPtr handle = new IntPtr (++lastHandle);
				if (value != null)
					values [handle] = value;
				return handle;
			}
		}

		internal static object GetValue (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			lock (gate) {
				object value;
				return values.TryGetValue (handle, out value) ? value : null;
			}
		}

		internal static void SetValue (IntPtr handle, object value)
		{
			if (handle == IntPtr.Zero)
				return;
			lock (gate) {
				if (value == null)
					values.Remove (handle);
				else
					values [handle] = value;
			}
		}

		// The content of an array handle, or of the JavaArray peer that owns it.
		static System.Collections.IList GetList (IntPtr handle)
		{
			var list = GetValue (handle) as System.Collections.IList;
			if (list != null)
				return list;
			return Java.Lang.Object.PeekObject (handle) as System.Collections.IList;
		}

		static IntPtr Id (string key)
		{
			lock (gate) {
				IntPtr id;
				if (!ids.TryGetValue (key, out id)) {
					id = new IntPtr (++lastHandle);
					ids [key] = id;
				}
				return id;
			}
		}

		#region Classes and IDs

		/// <summary>
		/// Any name gets a class handle here, and the same name always gets the same handle;
		/// Mono.Android's FindClass throws when no such Java class can be loaded.
		/// </summary>
		public static IntPtr FindClass (string classname)
		{
			IntPtr handle = Id ("class " + classname);
			lock (gate)
				classNames [handle] = classname;
			return handle;
		}

		public static IntPtr FindClass (string className, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass (className);
			return cachedJniClassHandle;
		}

		/// <summary>
		/// Any name and signature get an ID here, one per class, name and signature, whereas in
		/// Mono.Android an unknown method makes this call throw.
		/// </summary>
		public static IntPtr GetMethodID (IntPtr kls, string name, string signature)
		{
			return Id ("method " + kls + " " + name + signature);
		}

		public static IntPtr GetStaticMethodID (IntPtr kls, string name, string signature)
		{
			return Id ("static method " + kls + " " + name + signature);
		}

		public static IntPtr GetFieldID (IntPtr kls, string name, string signature)
		{
			return Id ("field " + kls + " " + name + signature);
		}

		public static IntPtr GetStaticFieldID (IntPtr kls, string name, string signature)
		{
			return Id ("static field " + kls + " " + name + signature);
		}

		/// <summary>
		/// The class a peer was registered under, else java/lang/Object.
		/// </summary>
		public static IntPtr GetObjectClass (IntPtr jobject)
		{
			return FindClass (GetClassNameFromInstance (jobject).Replace ('.', '/'));
		}

		public static string GetClassNameFromInstance (IntPtr jobject)
		{
			object peer = Java.Lang.Object.PeekObject (jobject);
			if (peer == null)
				peer = GetValue (jobject);
			if (peer is string)
				return "java.lang.String";
			if (peer != null) {
				for (Type t = peer.GetType (); t != null; t = t.BaseType) {
					var attrs = t.GetCustomAttributes (typeof (RegisterAttribute), false);
					if (attrs.Length > 0)
						return ((RegisterAttribute) attrs [0]).Name.Replace ('/', '.');
				}
			}
			return "java.lang.Object";
		}

		/// <summary>
		/// There are no Java types to compare, so every object passes the check.
		/// </summary>
		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz)
		{
			return true;
		}

		#endregion

		#region References

		/// <summary>
		/// Drops the Java-side content of a string, array or map handle, unless a field or a live
		/// peer still refers to it.
		/// </summary>
		public static void DeleteLocalRef (IntPtr jobject)
		{
			if (jobject == IntPtr.Zero || Java.Lang.Object.PeekObject (jobject) != null)
				return;
			lock (gate) {
				if (!pins.ContainsKey (jobject))
					values.Remove (jobject);
			}
		}

		// Local and global references are the same handle here.
		public static IntPtr NewGlobalRef (IntPtr jobject)
		{
			return jobject;
		}

		/// <summary>
		/// Does nothing in this stub, whereas Mono.Android releases the JNI global reference here.
		/// </summary>
		public static void DeleteGlobalRef (IntPtr jobject)
		{
		}

		public static IntPtr ToLocalJniHandle (IJavaObject value)
		{
			return value == null ? IntPtr.Zero : value.Handle;
		}

		#endregion

		#region Construction

		/// <summary>
		/// The class, constructor ID and arguments are ignored, and the result is only a fresh
		/// handle with no content, where Mono.Android runs the Java constructor.
		/// </summary>
		public static IntPtr NewObject (IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return NewHandle (null);
		}

		public static IntPtr CreateInstance (Type type, string signature, params JValue[] ctorParams)
		{
			return NewHandle (null);
		}

		public static IntPtr StartCreateInstance (Type type, string jniCtorSignature, params JValue[] ctorParams)
		{
			return NewHandle (null);
		}

		public static IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, params JValue[] ctorParams)
		{
			return NewHandle (null);
		}

		/// <summary>
		/// Does nothing in this stub; in Mono.Android this runs the Java constructor on the
		/// instance that StartCreateInstance allocated.
		/// </summary>
		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, params JValue[] ctorParams)
		{
		}

		public static void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] ctorParams)
		{
		}

		#endregion

		#region Strings and arrays

		public static IntPtr NewString (string text)
		{
			return text == null ? IntPtr.Zero : NewHandle (text);
		}

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero)
				return null;
			string s = GetValue (value) as string;
			if (s == null) {
				var peer = Java.Lang.Object.PeekObject (value) as Java.Lang.ICharSequence;
				if (peer != null)
					s = peer.ToString ();
			}
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef (value);
			return s;
		}

		public static IntPtr NewArray (string[] array)
		{
			return NewArray<string> (array);
		}

		public static IntPtr NewArray<T> (T[] array)
		{
			return array == null ? IntPtr.Zero : NewHandle ((T[]) array.Clone ());
		}

		/// <summary>
		/// Copies the items of a Java array into a new managed array of element_type.
		/// </summary>
		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			if (array_ptr == IntPtr.Zero)
				return null;
			var source = GetList (array_ptr);
			int length = source == null ? 0 : source.Count;
			Array result = Array.CreateInstance (element_type, length);
			for (int i = 0; i < length; i++)
				result.SetValue (source [i], i);
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef (array_ptr);
			return result;
		}

		public static int GetArrayLength (IntPtr array_ptr)
		{
			var source = GetList (array_ptr);
			return source == null ? 0 : source.Count;
		}

		public static T GetArrayItem<T> (IntPtr array_ptr, int index)
		{
			var source = GetList (array_ptr);
			if (source == null || index < 0 || index >= source.Count)
				throw new Java.Lang.ArrayIndexOutOfBoundsException ("length=" + (source == null ? 0 : source.Count) + "; index=" + index);
			return (T) source [index];
		}

		public static void CopyArray (IntPtr src, string[] dest)
		{
			CopyArray<string> (src, dest);
		}

		public static void CopyArray (string[] src, IntPtr dest)
		{
			CopyArray<string> (src, dest);
		}

		public static void CopyArray<T> (IntPtr src, T[] dest)
		{
			var source = GetList (src);
			if (source == null || dest == null)
				return;
			for (int i = 0; i < source.Count && i < dest.Length; i++)
				dest [i] = (T) source [i];
		}

		public static void CopyArray<T> (T[] src, IntPtr dest)
		{
			var target = GetList (dest);
			if (target == null || src == null)
				return;
			for (int i = 0; i < src.Length && i < target.Count; i++)
				target [i] = src [i];
		}

		#endregion

		#region Calls (no Java code runs: each returns its type's default)

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
		}

		public static unsafe void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms)
		{
		}

		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
			return IntPtr.Zero;
		}

		public static unsafe IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms)
		{
			return IntPtr.Zero;
		}

		public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
			return false;
		}

		public static sbyte CallByteMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
			return 0;
		}

		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
			return 0;
		}

		public static long CallLongMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
			return 0;
		}

		public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
		}

		public static unsafe void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms)
		{
		}

		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return IntPtr.Zero;
		}

		public static unsafe IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms)
		{
			return IntPtr.Zero;
		}

		public static bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return false;
		}

		public static sbyte CallNonvirtualByteMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return 0;
		}

		public static int CallNonvirtualIntMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return 0;
		}

		public static void CallStaticVoidMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
		}

		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return IntPtr.Zero;
		}

		public static unsafe IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, JValue* parms)
		{
			return IntPtr.Zero;
		}

		public static bool CallStaticBooleanMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return false;
		}

		public static int CallStaticIntMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return 0;
		}

		public static long CallStaticLongMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return 0;
		}

		#endregion

		#region Fields (they keep what is stored in them)

		static object ReadField (IntPtr owner, IntPtr field)
		{
			lock (gate) {
				object value;
				return fields.TryGetValue (new KeyValuePair<IntPtr, IntPtr> (owner, field), out value) ? value : null;
			}
		}

		static void WriteField (IntPtr owner, IntPtr field, object value)
		{
			lock (gate) {
				var key = new KeyValuePair<IntPtr, IntPtr> (owner, field);
				object old;
				if (fields.TryGetValue (key, out old) && old is IntPtr) {
					IntPtr oldHandle = (IntPtr) old;
					if (pins.ContainsKey (oldHandle) && --pins [oldHandle] == 0)
						pins.Remove (oldHandle);
				}
				fields [key] = value;
				if (value is IntPtr && (IntPtr) value != IntPtr.Zero) {
					IntPtr handle = (IntPtr) value;
					int count;
					pins.TryGetValue (handle, out count);
					pins [handle] = count + 1;
				}
			}
		}

		public static bool GetBooleanField (IntPtr jobject, IntPtr jfieldID)
		{
			object value = ReadField (jobject, jfieldID);
			return value is bool && (bool) value;
		}

		public static void SetField (IntPtr jobject, IntPtr jfieldID, bool val)
		{
			WriteField (jobject, jfieldID, val);
		}

		public static IntPtr GetStaticObjectField (IntPtr jclass, IntPtr jfieldID)
		{
			object value = ReadField (jclass, jfieldID);
			return value is IntPtr ? (IntPtr) value : IntPtr.Zero;
		}

		public static void SetStaticField (IntPtr jclass, IntPtr jfieldID, IntPtr val)
		{
			WriteField (jclass, jfieldID, val);
		}

		#endregion
	}
}
