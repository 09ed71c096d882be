// Part of the stand-in of Mono.Android: Java.Lang.Number, Integer, Long and Boolean, the boxed
// Java values that ints, longs and bools become when passed as Java.Lang.Object (view tags,
// handler tokens). A box made here keeps its value and compares by it.
using System;
using System.Globalization;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Number", DoNotGenerateAcw = true)]
	public abstract class Number : Object
	{
		protected Number ()
		{
		}

		protected Number (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public abstract int IntValue ();

		public abstract long LongValue ();

		public override bool Equals (object obj)
		{
			var other = obj as Number;
			return other != null && other.GetType () == GetType () && other.LongValue () == LongValue ();
		}

		public override bool Equals (Object obj)
		{
			return Equals ((object) obj);
		}

		public override int GetHashCode ()
		{
			return LongValue ().GetHashCode ();
		}

		public override string ToString ()
		{
			return LongValue ().ToString (CultureInfo.InvariantCulture);
		}
	}

	[Register ("java/lang/Integer", DoNotGenerateAcw = true)]
	public sealed class Integer : Number
	{
		readonly int value;

		/// <summary>
		/// A box wrapped from a handle keeps its field's default here (0, or false for Boolean),
		/// where Mono.Android reads the value of the Java object.
		/// </summary>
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

		public override int IntValue ()
		{
			return value;
		}

		public override long LongValue ()
		{
			return value;
		}
	}

	[Register ("java/lang/Long", DoNotGenerateAcw = true)]
	public sealed class Long : Number
	{
		readonly long value;

		internal Long (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public Long (long value)
		{
			this.value = value;
		}

		public override int IntValue ()
		{
			return (int) value;
		}

		public override long LongValue ()
		{
			return value;
		}
	}

	[Register ("java/lang/Boolean", DoNotGenerateAcw = true)]
	public sealed class Boolean : Object
	{
		readonly bool value;

		internal Boolean (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public Boolean (bool value)
		{
			this.value = value;
		}

		public bool BooleanValue ()
		{
			return value;
		}

		public override bool Equals (object obj)
		{
			var other = obj as Boolean;
			return other != null && other.value == value;
		}

		public override bool Equals (Object obj)
		{
			return Equals ((object) obj);
		}

		public override int GetHashCode ()
		{
			return value.GetHashCode ();
		}

		public override string ToString ()
		{
			return value ? "true" : "false";
		}
	}
}
