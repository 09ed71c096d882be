/*
 * Wraps the Java class org/acra/collector/CrashReportDataFactory so .NET code can create it and
 * call it through JNI. The constructor creates the Java object and keeps its reference as Handle.
 * Each method looks up its Java method ID the first time it runs, turns .NET strings into JNI
 * local references, calls through Handle and converts the result back. class_ref and the cached
 * IDs are static and shared by every instance, while Handle belongs to one instance, so the
 * methods need a live Handle first.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;

namespace Org.Acra.Collector
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.acra.collector']/class[@name='CrashReportDataFactory']"
	[global::Android.Runtime.Register ("org/acra/collector/CrashReportDataFactory", DoNotGenerateAcw=true)]
	public sealed class CrashReportDataFactory : global::Java.Lang.Object {
		/// <summary>
		/// Zero until class_ref first runs FindClass, which fills it through the ref argument so
		/// later reads reuse the same class reference.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/acra/collector/CrashReportDataFactory", ref java_class_handle);
			}
		}

		/// <summary>
		/// The JNI class and .NET type that Java.Lang.Object compares against to tell whether an
		/// instance is exactly this type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (CrashReportDataFactory); }
		}

		/// <summary>
		/// Wraps a Java reference that already exists, such as one handed back by GetObject;
		/// transfer says whether this wrapper takes over that reference.
		/// </summary>
		internal CrashReportDataFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Landroid_content_Context_Landroid_content_SharedPreferences_Landroid_text_format_Time_Ljava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.acra.collector']/class[@name='CrashReportDataFactory']/constructor[@name='CrashReportDataFactory' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.content.SharedPreferences'] and parameter[3][@type='android.text.format.Time'] and parameter[4][@type='java.lang.String']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/content/SharedPreferences;Landroid/text/format/Time;Ljava/lang/String;)V", "")]
		public unsafe CrashReportDataFactory (global::Android.Content.Context p0, global::Android.Content.ISharedPreferences p1, global::Android.Text.Format.Time p2, string p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already present means the Java peer exists, and creating a second Java
			// object would leave the instance tied to the wrong one.
			if (Handle != IntPtr.Zero)
				return;

			// The string argument must travel as a JNI local reference; it is deleted on both
			// return paths below once the call has returned.
			IntPtr native_p3 = JNIEnv.NewString (p3);
			if (GetType () != typeof (CrashReportDataFactory)) {
				SetHandle (
						JNIEnv.CreateInstance (GetType (), "(Landroid/content/Context;Landroid/content/SharedPreferences;Landroid/text/format/Time;Ljava/lang/String;)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (native_p3)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.DeleteLocalRef (native_p3);
				return;
			}

			// The constructor is looked up by the JNI name <init> and its full signature, once,
			// and the ID is reused by every later construction.
			if (id_ctor_Landroid_content_Context_Landroid_content_SharedPreferences_Landroid_text_format_Time_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Landroid_content_Context_Landroid_content_SharedPreferences_Landroid_text_format_Time_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Landroid/content/SharedPreferences;Landroid/text/format/Time;Ljava/lang/String;)V");
			// NewObject returns a local reference that TransferLocalRef moves into this wrapper as
			// its Handle.
			SetHandle (
					JNIEnv.NewObject (class_ref, id_ctor_Landroid_content_Context_Landroid_content_SharedPreferences_Landroid_text_format_Time_Ljava_lang_String_, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (native_p3)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p3);
		}

		static IntPtr id_createCrashData_Ljava_lang_Throwable_ZLjava_lang_Thread_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.collector']/class[@name='CrashReportDataFactory']/method[@name='createCrashData' and count(parameter)=3 and parameter[1][@type='java.lang.Throwable'] and parameter[2][@type='boolean'] and parameter[3][@type='java.lang.Thread']]"
		[Register ("createCrashData", "(Ljava/lang/Throwable;ZLjava/lang/Thread;)Lorg/acra/collector/CrashReportData;", "")]
		public unsafe global::Org.Acra.Collector.CrashReportData CreateCrashData (global::Java.Lang.Throwable p0, bool p1, global::Java.Lang.Thread p2)
		{
			if (id_createCrashData_Ljava_lang_Throwable_ZLjava_lang_Thread_ == IntPtr.Zero)
				id_createCrashData_Ljava_lang_Throwable_ZLjava_lang_Thread_ = JNIEnv.GetMethodID (class_ref, "createCrashData", "(Ljava/lang/Throwable;ZLjava/lang/Thread;)Lorg/acra/collector/CrashReportData;");
			// p1 is sent as a JNI boolean, the Z in the signature. GetObject takes over the
			// returned local reference and yields the managed CrashReportData wrapper, or null
			// when Java returns null.
			global::Org.Acra.Collector.CrashReportData __ret = global::Java.Lang.Object.GetObject<global::Org.Acra.Collector.CrashReportData> (JNIEnv.CallObjectMethod (Handle, id_createCrashData_Ljava_lang_Throwable_ZLjava_lang_Thread_, new JValue (p0), new JValue (p1), new JValue (p2)), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		static IntPtr id_getCustomData_Ljava_lang_String_;
		[Register ("getCustomData", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public unsafe string GetCustomData (string p0)
		{
			if (id_getCustomData_Ljava_lang_String_ == IntPtr.Zero)
				id_getCustomData_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getCustomData", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// GetString converts the Java result into a .NET string and releases that result's
			// local reference, so only the argument string needs deleting afterwards.
			string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getCustomData_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static IntPtr id_putCustomData_Ljava_lang_String_Ljava_lang_String_;
		[Register ("putCustomData", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public unsafe string PutCustomData (string p0, string p1)
		{
			if (id_putCustomData_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_putCustomData_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "putCustomData", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// Both argument strings are created before the call and both are deleted after it, so
			// no local reference outlives the method.
			string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_putCustomData_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}

		static IntPtr id_removeCustomData_Ljava_lang_String_;
		[Register ("removeCustomData", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public unsafe string RemoveCustomData (string p0)
		{
			if (id_removeCustomData_Ljava_lang_String_ == IntPtr.Zero)
				id_removeCustomData_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "removeCustomData", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_removeCustomData_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

	}
}
#pragma warning restore 1591
