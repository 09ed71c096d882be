/*
 * Exposes a Java class through JNI: a constructor plus two static methods that each take an
 * Android object and return a string built on the Java side. Each method resolves its JNI method
 * ID once into its own static field, packs its single argument into a one-element JValue array,
 * calls the Java static method on the class reference and converts the result into a .NET string.
 * The only shared state is the cached class handle and method IDs, so the methods can be called in
 * any order and without an instance.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Org.Acra.Collector {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.acra.collector']/class[@name='ConfigurationCollector']"
	[global::Android.Runtime.Register ("org/acra/collector/ConfigurationCollector", DoNotGenerateAcw=true)]
	public sealed partial class ConfigurationCollector : global::Java.Lang.Object {
		/// <summary>
		/// Holds the class reference that FindClass fills on first use; every static call below
		/// passes it as the call target.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/acra/collector/ConfigurationCollector", ref java_class_handle);
			}
		}

		protected override unsafe global::System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override unsafe global::System.Type ThresholdType {
			get { return typeof (ConfigurationCollector); }
		}
		internal ConfigurationCollector (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.acra.collector']/class[@name='ConfigurationCollector']/constructor[@name='ConfigurationCollector' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ConfigurationCollector () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns at once when a handle is already attached, leaving that Java object in
			// place.
			if (Handle != IntPtr.Zero)
				return;

			try {
				if (GetType () != typeof (ConfigurationCollector)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.CreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// NewObject runs the no-argument Java constructor, and TransferLocalRef hands the
				// new local reference to this wrapper to own.
				SetHandle (
						global::Android.Runtime.JNIEnv.NewObject (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static IntPtr id_collectConfiguration_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.collector']/class[@name='ConfigurationCollector']/method[@name='collectConfiguration' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("collectConfiguration", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string CollectConfiguration (global::Android.Content.Context p0)
		{
			if (id_collectConfiguration_Landroid_content_Context_ == IntPtr.Zero)
				id_collectConfiguration_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "collectConfiguration", "(Landroid/content/Context;)Ljava/lang/String;");
			// The argument array must match the JNI signature, with one slot holding the Context
			// as a Java object reference.
			JValue[] __args = new JValue [1];
			__args [0] = new JValue (p0);
			string __rm = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_collectConfiguration_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
			return __rm;
		}

		/// <summary>
		/// Takes a Configuration parameter, so it is a separate static overload and does not
		/// override the parameterless instance ToString inherited from the base type.
		/// </summary>
		static IntPtr id_toString_Landroid_content_res_Configuration_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.collector']/class[@name='ConfigurationCollector']/method[@name='toString' and count(parameter)=1 and parameter[1][@type='android.content.res.Configuration']]"
		[Register ("toString", "(Landroid/content/res/Configuration;)Ljava/lang/String;", "")]
		public static unsafe string ToString (global::Android.Content.Res.Configuration p0)
		{
			if (id_toString_Landroid_content_res_Configuration_ == IntPtr.Zero)
				id_toString_Landroid_content_res_Configuration_ = JNIEnv.GetStaticMethodID (class_ref, "toString", "(Landroid/content/res/Configuration;)Ljava/lang/String;");
			JValue[] __args = new JValue [1];
			__args [0] = new JValue (p0);
			// The whole conversion runs in Java; this side only turns the result into a .NET
			// string and frees the local reference.
			string __rm = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_toString_Landroid_content_res_Configuration_, __args), JniHandleOwnership.TransferLocalRef);
			return __rm;
		}

	}
}
