using System;
using Android.Runtime;

namespace Com.Google.Code.Microlog4android.Repository {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.code.microlog4android.repository']/class[@name='AbstractRepositoryNode']"
	[global::Android.Runtime.Register ("com/google/code/microlog4android/repository/AbstractRepositoryNode", DoNotGenerateAcw=true)]
	public abstract class AbstractRepositoryNode : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/code/microlog4android/repository/AbstractRepositoryNode", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AbstractRepositoryNode); }
		}

		/// <summary>
		/// The node classes build their own Java peers and pass a null handle here.
		/// </summary>
		protected AbstractRepositoryNode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
