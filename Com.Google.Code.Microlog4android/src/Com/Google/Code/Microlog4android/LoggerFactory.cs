/*
 * Exposes the static Java LoggerFactory.getLogger to managed code. The name is passed as a Java
 * string, and the returned Java logger is wrapped as a managed Logger. The class has no public
 * constructor, so instances come only from wrapping an existing Java reference.
 */
using System;
using Android.Runtime;

namespace Com.Google.Code.Microlog4android {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.code.microlog4android']/class[@name='LoggerFactory']"
	[global::Android.Runtime.Register ("com/google/code/microlog4android/LoggerFactory", DoNotGenerateAcw=true)]
	public class LoggerFactory : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/code/microlog4android/LoggerFactory", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (LoggerFactory); }
		}

		/// <summary>
		/// Used when a Java LoggerFactory reference has to be wrapped.
		/// </summary>
		protected LoggerFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_getLogger_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android']/class[@name='LoggerFactory']/method[@name='getLogger' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getLogger", "(Ljava/lang/String;)Lcom/google/code/microlog4android/Logger;", "")]
		public static unsafe global::Com.Google.Code.Microlog4android.Logger GetLogger (string p0)
		{
			// The static method ID is looked up once and kept for later calls.
			if (id_getLogger_Ljava_lang_String_ == IntPtr.Zero)
				id_getLogger_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getLogger", "(Ljava/lang/String;)Lcom/google/code/microlog4android/Logger;");
			// The name goes over as a temporary Java string, freed once the logger is wrapped.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// TransferLocalRef hands the returned local reference to the wrapper, so only the name
			// string still needs deleting.
			global::Com.Google.Code.Microlog4android.Logger __ret = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Logger> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getLogger_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}
	}
}
