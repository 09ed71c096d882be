/*
 * Binds the Java class org.acra.sender.EmailIntentSender so managed code can create it from an
 * Android Context and pass crash reports to its send method. Java can also call back into a
 * managed subclass that overrides Send. The constructor creates the Java object, Send forwards to
 * Java's send, and n_Send_Lorg_acra_collector_CrashReportData_ carries calls from Java back into
 * the managed Send.
 */
using System;
using Android.Runtime;
using Android.Content;
using Android.Util;
using Org.Acra.Collector;

namespace Org.Acra.Sender {
	[global::Android.Runtime.Register ("org/acra/sender/EmailIntentSender", DoNotGenerateAcw=true)]
	public class EmailIntentSender : global::Java.Lang.Object, IReportSender {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/acra/sender/EmailIntentSender", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (EmailIntentSender); }
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating a new Java object.
		/// </summary>
		protected EmailIntentSender (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Landroid_content_Context_;
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public EmailIntentSender (global::Android.Content.Context p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached, so a second one is not
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass needs a Java object of its own type, so that Java calls reach its
			// overrides. Only the exact type uses the cached constructor ID.
			if (GetType () != typeof (EmailIntentSender)) {
				SetHandle (JNIEnv.CreateInstance (GetType (), "(Landroid/content/Context;)V", new JValue (p0)), JniHandleOwnership.TransferLocalRef);
				return;
			}

			if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
				id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;)V");
			SetHandle (JNIEnv.NewObject (class_ref, id_ctor_Landroid_content_Context_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_send_Lorg_acra_collector_CrashReportData_;
		static Delegate GetSend_Lorg_acra_collector_CrashReportData_Handler ()
		{
			// The delegate is built once and kept in the static field, so every request for the
			// handler returns the same delegate.
			if (cb_send_Lorg_acra_collector_CrashReportData_ == null)
				cb_send_Lorg_acra_collector_CrashReportData_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Send_Lorg_acra_collector_CrashReportData_);
			return cb_send_Lorg_acra_collector_CrashReportData_;
		}

		static void n_Send_Lorg_acra_collector_CrashReportData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because both references arrive as JNI arguments that still
			// belong to the caller.
			EmailIntentSender __this = global::Java.Lang.Object.GetObject<EmailIntentSender> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.Acra.Collector.CrashReportData p0 = global::Java.Lang.Object.GetObject<global::Org.Acra.Collector.CrashReportData> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Send (p0);
		}

		static IntPtr id_send_Lorg_acra_collector_CrashReportData_;
		[global::Android.Runtime.Register ("send", "(Lorg/acra/collector/CrashReportData;)V", "GetSend_Lorg_acra_collector_CrashReportData_Handler")]
		public virtual unsafe void Send (global::Org.Acra.Collector.CrashReportData p0)
		{
			if (id_send_Lorg_acra_collector_CrashReportData_ == IntPtr.Zero)
				id_send_Lorg_acra_collector_CrashReportData_ = JNIEnv.GetMethodID (class_ref, "send", "(Lorg/acra/collector/CrashReportData;)V");

			// The exact type can use a virtual call. A subclass must call nonvirtually on this
			// class; otherwise base.Send inside an override would dispatch back to that override
			// and recurse.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_send_Lorg_acra_collector_CrashReportData_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_send_Lorg_acra_collector_CrashReportData_, new JValue (p0));
		}
	}
}
