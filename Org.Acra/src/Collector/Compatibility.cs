/*
 * Wraps a Java class through JNI so that managed code can call its two static getters, one
 * returning an int and one returning a string. The constructor and both getters find the Java
 * class through class_ref, resolve their JNI method ID once and keep it in a static field for
 * later calls. The constructor either keeps a handle that is already attached or creates a new
 * Java object and takes over the local reference it gets back.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Org.Acra.Collector {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.acra.collector']/class[@name='Compatibility']"
	[global::Android.Runtime.Register ("org/acra/collector/Compatibility", DoNotGenerateAcw=true)]
	public sealed partial class Compatibility : global::Java.Lang.Object {
		/// <summary>
		/// Cached class reference that the first FindClass call fills and later calls reuse, so the
		/// class is located by name only once.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/acra/collector/Compatibility", ref java_class_handle);
			}
		}

		protected override unsafe global::System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override unsafe global::System.Type ThresholdType {
			get { return typeof (Compatibility); }
		}
		internal Compatibility (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.acra.collector']/class[@name='Compatibility']/constructor[@name='Compatibility' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe Compatibility () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An instance that already has a handle is left alone, so no second Java object is
			// created for it.
			if (Handle != IntPtr.Zero)
				return;

			try {
				if (GetType () != typeof (Compatibility)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.CreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					return;
				}

				// The ID is looked up on first use only and then kept, because it stays valid for
				// the class.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.NewObject (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static IntPtr id_getAPILevel;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.collector']/class[@name='Compatibility']/method[@name='getAPILevel' and count(parameter)=0]"
		public static unsafe int APILevel {
			[Register ("getAPILevel", "()I", "GetGetAPILevelHandler")]
			get {
				if (id_getAPILevel == IntPtr.Zero)
					id_getAPILevel = JNIEnv.GetStaticMethodID (class_ref, "getAPILevel", "()I");
				// The static method is called on the class itself, so no instance is needed.
				return JNIEnv.CallStaticIntMethod (class_ref, id_getAPILevel);
			}
		}

		static IntPtr id_getDropBoxServiceName;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.collector']/class[@name='Compatibility']/method[@name='getDropBoxServiceName' and count(parameter)=0]"
		public static unsafe string DropBoxServiceName {
			[Register ("getDropBoxServiceName", "()Ljava/lang/String;", "GetGetDropBoxServiceNameHandler")]
			get {
				if (id_getDropBoxServiceName == IntPtr.Zero)
					id_getDropBoxServiceName = JNIEnv.GetStaticMethodID (class_ref, "getDropBoxServiceName", "()Ljava/lang/String;");
				// The returned Java string is converted to a .NET string and its local reference
				// is released; a null Java result becomes null.
				return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getDropBoxServiceName), JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
