// Part of the stand-in of Mono.Android: Java.Lang.Annotation.IAnnotation, the interface of
// Java annotations (ACRA's ReportsCrashes binds to it).
using System;
using Android.Runtime;

namespace Java.Lang.Annotation
{
	[Register ("java/lang/annotation/Annotation", "", "")]
	public interface IAnnotation : IJavaObject
	{
		Java.Lang.Class AnnotationType ();

		bool Equals (Java.Lang.Object obj);

		int GetHashCode ();

		string ToString ();
	}
}
