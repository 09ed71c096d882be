using System;
using Android.Runtime;

namespace Com.Google.Code.Microlog4android {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.code.microlog4android']/class[@name='Level']"
	[global::Android.Runtime.Register ("com/google/code/microlog4android/Level", DoNotGenerateAcw=true)]
	public sealed class Level : global::Java.Lang.Enum {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/code/microlog4android/Level", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Level); }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java level; levels come only from the Java side.
		/// </summary>
		internal Level (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
