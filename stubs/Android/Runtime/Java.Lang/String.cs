// Part of the stand-in of Mono.Android: Java.Lang.String and Java.Lang.ICharSequence. A string
// passed where a Java object is wanted becomes a Java.Lang.String holding its text.
using System;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/CharSequence", "", "Java.Lang.String")]
	public partial interface ICharSequence : IJavaObject
	{
		string ToString ();
	}

	[Register ("java/lang/String", DoNotGenerateAcw = true)]
	public sealed class String : Object, ICharSequence
	{
		readonly string text;

		internal String (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
			text = JNIEnv.GetValue (javaReference) as string;
		}

		public String (string value)
		{
			text = value ?? "";
		}

		public override string ToString ()
		{
			return text ?? "";
		}
	}
}
