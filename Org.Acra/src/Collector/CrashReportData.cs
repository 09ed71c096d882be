/*
 * Wraps a Java map class derived from EnumMap, whose keys are the values of a report-field enum.
 * Unlike the static wrappers, its two methods are instance calls that run against this object's
 * Handle. The object must therefore be constructed, or wrapped from an existing reference, before
 * either method is used. GetProperty reads one entry as a string, and ToJSON returns the Java JSON
 * object wrapped for managed code.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Org.Acra.Collector {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.acra.collector']/class[@name='CrashReportData']"
	[global::Android.Runtime.Register ("org/acra/collector/CrashReportData", DoNotGenerateAcw=true)]
	public sealed partial class CrashReportData : global::Java.Util.EnumMap {
		internal static IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/acra/collector/CrashReportData", ref java_class_handle);
			}
		}

		protected override unsafe global::System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override unsafe global::System.Type ThresholdType {
			get { return typeof (CrashReportData); }
		}
		internal CrashReportData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.acra.collector']/class[@name='CrashReportData']/constructor[@name='CrashReportData' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe CrashReportData () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is set before the body runs means the Java object already exists, so
			// construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				if (GetType () != typeof (CrashReportData)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.CreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.NewObject (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Resolved with GetMethodID rather than GetStaticMethodID, because getProperty is an
		/// instance method of the Java class.
		/// </summary>
		static IntPtr id_getProperty_Lorg_acra_ReportField_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.collector']/class[@name='CrashReportData']/method[@name='getProperty' and count(parameter)=1 and parameter[1][@type='org.acra.ReportField']]"
		[Register ("getProperty", "(Lorg/acra/ReportField;)Ljava/lang/String;", "")]
		public unsafe string GetProperty (global::Org.Acra.ReportField p0)
		{
			if (id_getProperty_Lorg_acra_ReportField_ == IntPtr.Zero)
				id_getProperty_Lorg_acra_ReportField_ = JNIEnv.GetMethodID (class_ref, "getProperty", "(Lorg/acra/ReportField;)Ljava/lang/String;");
			JValue[] __args = new JValue [1];
			__args [0] = new JValue (p0);
			// The call targets Handle, so it reads this map's own entry, and a null Java string
			// comes back as null.
			string __rm = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getProperty_Lorg_acra_ReportField_, __args), JniHandleOwnership.TransferLocalRef);
			return __rm;
		}

		static IntPtr id_toJSON;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.collector']/class[@name='CrashReportData']/method[@name='toJSON' and count(parameter)=0]"
		[Register ("toJSON", "()Lorg/json/JSONObject;", "")]
		public unsafe global::Org.Json.JSONObject ToJSON ()
		{
			if (id_toJSON == IntPtr.Zero)
				id_toJSON = JNIEnv.GetMethodID (class_ref, "toJSON", "()Lorg/json/JSONObject;");
			// GetObject wraps the returned reference in a JSONObject peer and takes ownership of
			// the local reference; a null result gives null.
			return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (JNIEnv.CallObjectMethod  (Handle, id_toJSON), JniHandleOwnership.TransferLocalRef);
		}

	}
}
