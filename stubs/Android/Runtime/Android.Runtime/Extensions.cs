// Part of the stand-in of Mono.Android: Android.Runtime.Extensions.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
	public static class Extensions
	{
		/// <summary>
		/// The same object if it already is a TResult, else a TResult wrapper of its handle.
		/// </summary>
		public static TResult JavaCast<TResult> (this IJavaObject instance)
			where TResult : class, IJavaObject
		{
			if (instance == null)
				return null;
			var result = instance as TResult;
			if (result != null)
				return result;
			result = Java.Lang.Object.GetObject<TResult> (instance.Handle, JniHandleOwnership.DoNotTransfer);
			if (result == null)
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						instance.GetType ().FullName, typeof (TResult).FullName));
			return result;
		}

		/// <summary>
		/// A java.util.Map holding the entries, for passing to Java.
		/// </summary>
		public static JavaDictionary<K, V> ToInteroperableCollection<K, V> (this IDictionary<K, V> dictionary)
		{
			if (dictionary == null)
				return null;
			return (dictionary as JavaDictionary<K, V>) ?? new JavaDictionary<K, V> (dictionary);
		}
	}
}
