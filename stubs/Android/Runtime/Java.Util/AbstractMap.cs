// Part of the stand-in of Mono.Android: Java.Util.AbstractMap and EnumMap. The entries of the
// map live on the stand-in's Java side (JNIEnv), under the map's handle; without Java code
// nothing puts into a map that Java made, so such a map reads as empty.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Util
{
	[Register ("java/util/AbstractMap", DoNotGenerateAcw = true)]
	public abstract class AbstractMap : Java.Lang.Object
	{
		protected AbstractMap (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		Dictionary<Java.Lang.Object, Java.Lang.Object> Entries {
			get {
				var entries = JNIEnv.GetValue (Handle) as Dictionary<Java.Lang.Object, Java.Lang.Object>;
				if (entries == null) {
					entries = new Dictionary<Java.Lang.Object, Java.Lang.Object> ();
					JNIEnv.SetValue (Handle, entries);
				}
				return entries;
			}
		}

		public virtual ICollection KeySet ()
		{
			return new List<Java.Lang.Object> (Entries.Keys);
		}

		public virtual Java.Lang.Object Get (Java.Lang.Object key)
		{
			Java.Lang.Object value;
			return key != null && Entries.TryGetValue (key, out value) ? value : null;
		}
	}

	[Register ("java/util/EnumMap", DoNotGenerateAcw = true)]
	public class EnumMap : AbstractMap
	{
		protected EnumMap (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}
