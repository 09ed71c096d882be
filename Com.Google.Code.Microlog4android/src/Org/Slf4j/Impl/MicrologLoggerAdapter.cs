using System;
using Android.Runtime;

namespace Org.Slf4j.Impl {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.slf4j.impl']/class[@name='MicrologLoggerAdapter']"
	[global::Android.Runtime.Register ("org/slf4j/impl/MicrologLoggerAdapter", DoNotGenerateAcw=true)]
	public class MicrologLoggerAdapter : global::Java.Lang.Object, global::Org.Slf4j.ILogger {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/slf4j/impl/MicrologLoggerAdapter", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MicrologLoggerAdapter); }
		}

		/// <summary>
		/// Used by the runtime to wrap the adapter a repository node returns.
		/// </summary>
		protected MicrologLoggerAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
