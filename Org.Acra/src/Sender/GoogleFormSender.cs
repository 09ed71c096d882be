/*
 * Binds the Java class org.acra.sender.GoogleFormSender, with a constructor that takes no
 * arguments, one that takes a string, and a send method that hands a crash report to the Java
 * implementation. Construction, the Send forward and the
 * n_Send_Lorg_acra_collector_CrashReportData_ callback follow the same pattern as
 * EmailIntentSender. The string constructor additionally creates a temporary Java string, which it
 * deletes on both construction paths.
 */
using System;
using Android.Content;
using Android.Net;
using Android.Runtime;
using Org.Acra.Collector;
using Org.Acra.Util;


namespace Org.Acra.Sender {
	[global::Android.Runtime.Register ("org/acra/sender/GoogleFormSender", DoNotGenerateAcw=true)]
	public class GoogleFormSender : global::Java.Lang.Object, IReportSender {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/acra/sender/GoogleFormSender", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (GoogleFormSender); }
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating a new Java object.
		/// </summary>
		protected GoogleFormSender (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public GoogleFormSender () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java object is attached, so construction stops
			// here.
			if (Handle != IntPtr.Zero)
				return;

			if (GetType () != typeof (GoogleFormSender)) {
				// The empty JValue array matches the ()V signature, which takes no arguments.
				SetHandle (JNIEnv.CreateInstance (GetType (), "()V", new JValue[]{}), JniHandleOwnership.TransferLocalRef);
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (JNIEnv.NewObject (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_ctor_Ljava_lang_String_;
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public GoogleFormSender (string p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The string is converted before the branch so both paths pass the same Java string.
			// Each path deletes that local reference after the Java constructor returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			if (GetType () != typeof (GoogleFormSender)) {
				SetHandle (JNIEnv.CreateInstance (GetType (), "(Ljava/lang/String;)V", new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.DeleteLocalRef (native_p0);
				return;
			}

			// Only the exact type reaches this point; it resolves the string constructor ID once
			// and reuses it on later constructions.
			if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
			SetHandle (JNIEnv.NewObject (class_ref, id_ctor_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_send_Lorg_acra_collector_CrashReportData_;
		static Delegate GetSend_Lorg_acra_collector_CrashReportData_Handler ()
		{
			// The delegate is built once and cached, so every request for the handler returns the
			// same delegate.
			if (cb_send_Lorg_acra_collector_CrashReportData_ == null)
				cb_send_Lorg_acra_collector_CrashReportData_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Send_Lorg_acra_collector_CrashReportData_);
			return cb_send_Lorg_acra_collector_CrashReportData_;
		}

		static void n_Send_Lorg_acra_collector_CrashReportData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because both references are JNI arguments still owned by the
			// Java caller.
			GoogleFormSender __this = global::Java.Lang.Object.GetObject<GoogleFormSender> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.Acra.Collector.CrashReportData p0 = global::Java.Lang.Object.GetObject<global::Org.Acra.Collector.CrashReportData> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Send (p0);
		}

		static IntPtr id_send_Lorg_acra_collector_CrashReportData_;
		[global::Android.Runtime.Register ("send", "(Lorg/acra/collector/CrashReportData;)V", "GetSend_Lorg_acra_collector_CrashReportData_Handler")]
		public virtual unsafe void Send (global::Org.Acra.Collector.CrashReportData p0)
		{
			if (id_send_Lorg_acra_collector_CrashReportData_ == IntPtr.Zero)
				id_send_Lorg_acra_collector_CrashReportData_ = JNIEnv.GetMethodID (class_ref, "send", "(Lorg/acra/collector/CrashReportData;)V");

			// A subclass is called nonvirtually on this class so that base.Send from an override
			// reaches the Java implementation instead of looping back into the override.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_send_Lorg_acra_collector_CrashReportData_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_send_Lorg_acra_collector_CrashReportData_, new JValue (p0));
		}

	}
}
