// Part of the stand-in of Mono.Android: Java.Lang.Boolean and Java.Lang.Integer, the boxed
// Java values. An Integer made here keeps its value.
using System;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Boolean", DoNotGenerateAcw = true)]
	public sealed class Boolean : Object
	{
		internal Boolean (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}

	[Register ("java/lang/Integer", DoNotGenerateAcw = true)]
	public sealed class Integer : Object
	{
		readonly int value;

		internal Integer (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public Integer (int value)
		{
			this.value = value;
		}

		public static Integer ValueOf (int i)
		{
			return new Integer (i);
		}

		public int IntValue ()
		{
			return value;
		}

		public override bool Equals (object obj)
		{
			var other = obj as Integer;
			return other != null && other.value == value;
		}

		public override bool Equals (Object obj)
		{
			return Equals ((object) obj);
		}

		public override int GetHashCode ()
		{
			return value;
		}

		public override string ToString ()
		{
			return value.ToString (System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
