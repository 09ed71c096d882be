// Part of the stand-in of Mono.Android: Android.Runtime.JValue, one argument of a JNI call.
// A Java object is passed as its handle, so the struct stays unmanaged (bindings stackalloc it).
using System;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
	[StructLayout (LayoutKind.Explicit)]
	public struct JValue
	{
		[FieldOffset (0)] bool z;
		[FieldOffset (0)] sbyte b;
		[FieldOffset (0)] int i;
		[FieldOffset (0)] long j;
		[FieldOffset (0)] IntPtr l;

		public JValue (bool value)
		{
			this = new JValue ();
			z = value;
		}

		public JValue (sbyte value)
		{
			this = new JValue ();
			b = value;
		}

		public JValue (int value)
		{
			this = new JValue ();
			i = value;
		}

		public JValue (long value)
		{
			this = new JValue ();
			j = value;
		}

		public JValue (IntPtr value)
		{
			this = new JValue ();
			l = value;
		}

		public JValue (IJavaObject value)
		{
			this = new JValue ();
			l = value == null ? IntPtr.Zero : value.Handle;
		}
	}
}
