/*
 * Wraps the Java class org.acra.ACRAConfigurationException as a .NET exception over JNI. The Java
 * class handle is looked up on first use and cached in a static field. The string constructor
 * builds the matching Java object: a managed subclass gets a peer through CreateInstance, and the
 * class itself uses NewObject with a cached constructor id.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Org.Acra {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfigurationException']"
	[global::Android.Runtime.Register ("org/acra/ACRAConfigurationException", DoNotGenerateAcw=true)]
	public class ACRAConfigurationException : global::Java.Lang.Exception {

		internal static new IntPtr java_class_handle;
		/// <summary>
		/// FindClass fills java_class_handle by ref on the first read, and later reads return the
		/// cached handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/acra/ACRAConfigurationException", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ACRAConfigurationException); }
		}


		/// <summary>
		/// Wraps a Java object that already exists; transfer tells the runtime who owns the
		/// reference.
		/// </summary>
		protected ACRAConfigurationException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		static IntPtr id_ctor_Ljava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfigurationException']/constructor[@name='ACRAConfigurationException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public ACRAConfigurationException (string p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object is already bound, so no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = JNIEnv.NewString (p0);
			// A managed subclass needs a Java peer of its own runtime type, so it cannot share the
			// cached constructor id.
			if (GetType () != typeof (ACRAConfigurationException)) {
				SetHandle (JNIEnv.CreateInstance (GetType (), "(Ljava/lang/String;)V",
						new JValue (native_p0)),
					JniHandleOwnership.TransferLocalRef);
				JNIEnv.DeleteLocalRef (native_p0);
				return;
			}
			if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
			SetHandle (
					JNIEnv.NewObject (class_ref, id_ctor_Ljava_lang_String_,
						new JValue (native_p0)),
					JniHandleOwnership.TransferLocalRef);
			// NewString returned a local reference; both paths release it once the new object has
			// been created.
			JNIEnv.DeleteLocalRef (native_p0);
		}

	}
}
