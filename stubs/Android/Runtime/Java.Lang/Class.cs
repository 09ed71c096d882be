// Part of the stand-in of Mono.Android: Java.Lang.Class, a Java class object (type only here).
using System;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Class", DoNotGenerateAcw = true)]
	public sealed class Class : Object
	{
		internal Class (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}
