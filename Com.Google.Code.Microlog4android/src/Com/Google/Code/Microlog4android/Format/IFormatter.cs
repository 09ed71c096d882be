using System;
using Android.Runtime;

namespace Com.Google.Code.Microlog4android.Format {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.code.microlog4android.format']/interface[@name='Formatter']"
	[Register ("com/google/code/microlog4android/format/Formatter", "", "")]
	public interface IFormatter : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.format']/interface[@name='Formatter']/method[@name='format' and count(parameter)=6]"
		[Register ("format", "(Ljava/lang/String;Ljava/lang/String;JLcom/google/code/microlog4android/Level;Ljava/lang/Object;Ljava/lang/Throwable;)Ljava/lang/String;", "")]
		string Format (string p0, string p1, long p2, global::Com.Google.Code.Microlog4android.Level p3, global::Java.Lang.Object p4, global::Java.Lang.Throwable p5);

	}
}
