/*
 * Wraps the Java class org/acra/collector/ThreadCollector so .NET code can call its static collect
 * method through JNI. Collect passes a Java Thread to that method and returns the string result as
 * a .NET string. The constructor creates or subclasses the Java object, but Collect needs no
 * instance.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;

namespace Org.Acra.Collector
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.acra.collector']/class[@name='ThreadCollector']"
	[global::Android.Runtime.Register ("org/acra/collector/ThreadCollector", DoNotGenerateAcw=true)]
	public class ThreadCollector : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/acra/collector/ThreadCollector", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ThreadCollector); }
		}

		protected ThreadCollector (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.acra.collector']/class[@name='ThreadCollector']/constructor[@name='ThreadCollector' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public ThreadCollector () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already present means the Java peer exists, so no second Java object is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// For a .NET subclass, CreateInstance builds a Java object of the subclass's
			// registered Java type, so the Java side matches the managed type.
			if (GetType () != typeof (ThreadCollector)) {
				SetHandle (
						JNIEnv.CreateInstance (GetType (), "()V", new JValue [0]), JniHandleOwnership.TransferLocalRef);
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (JNIEnv.NewObject (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_collect_Ljava_lang_Thread_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.collector']/class[@name='ThreadCollector']/method[@name='collect' and count(parameter)=1 and parameter[1][@type='java.lang.Thread']]"
		[Register ("collect", "(Ljava/lang/Thread;)Ljava/lang/String;", "")]
		public static unsafe string Collect (global::Java.Lang.Thread p0)
		{
			// Looked up once, with a signature that takes a Thread and returns a String, matching
			// the one argument passed below.
			if (id_collect_Ljava_lang_Thread_ == IntPtr.Zero)
				id_collect_Ljava_lang_Thread_ = JNIEnv.GetStaticMethodID (class_ref, "collect", "(Ljava/lang/Thread;)Ljava/lang/String;");
			// GetString releases the returned local reference and maps a null Java result to null.
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_collect_Ljava_lang_Thread_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

	}
}
#pragma warning restore 1591
