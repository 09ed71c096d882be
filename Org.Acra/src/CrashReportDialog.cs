/*
 * Binds the Java activity org/acra/CrashReportDialog, which also serves as a dialog click and
 * dismiss listener, so .NET code can create it, subclass it and override CancelNotification,
 * OnClick and OnDismiss. Calls run both ways. A .NET call to one of these methods goes to Java
 * through JNI, and a Java call that must reach a .NET override enters through a static n_
 * callback, which finds the managed object and calls its virtual method. Java reaches each
 * callback through the handler method named in its Register attribute, and that handler builds and
 * caches the delegate. Method IDs and delegates are static and shared by every instance.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;

namespace Org.Acra
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.acra']/class[@name='CrashReportDialog']"
	[global::Android.Runtime.Register ("org/acra/CrashReportDialog", DoNotGenerateAcw=true)]
	public class CrashReportDialog : global::Android.App.Activity, global::Android.Content.IDialogInterfaceOnClickListener, global::Android.Content.IDialogInterfaceOnDismissListener {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/acra/CrashReportDialog", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (CrashReportDialog); }
		}

		/// <summary>
		/// Wraps an existing Java activity reference; transfer decides whether this wrapper takes
		/// ownership of it.
		/// </summary>
		protected CrashReportDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.acra']/class[@name='CrashReportDialog']/constructor[@name='CrashReportDialog' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public CrashReportDialog () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already present means the Java peer exists, so no second Java object is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// A .NET subclass gets a Java object of its own registered Java type, which lets Java
			// dispatch into its overrides.
			if (GetType () != typeof (CrashReportDialog)) {
				SetHandle (
						JNIEnv.CreateInstance (GetType (), "()V", new JValue [0]), JniHandleOwnership.TransferLocalRef);
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (JNIEnv.NewObject (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Keeps the delegate once built, so every request gets the same instance and it stays
		/// referenced while Java may call it.
		/// </summary>
		static Delegate cb_cancelNotification;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third Register argument on CancelNotification and used to get the native
		/// entry point for overrides. CreateDelegate wraps n_CancelNotification so that a .NET
		/// exception is handed back to Java instead of crossing JNI unhandled.
		/// </summary>
		static Delegate GetCancelNotificationHandler ()
		{
			if (cb_cancelNotification == null)
				cb_cancelNotification = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_CancelNotification);
			return cb_cancelNotification;
		}

		/// <summary>
		/// Entry point from Java. The receiver is looked up with DoNotTransfer because the JNI
		/// caller still owns native__this, and the virtual call then reaches any .NET override.
		/// </summary>
		static void n_CancelNotification (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.CrashReportDialog __this = global::Java.Lang.Object.GetObject<global::Org.Acra.CrashReportDialog> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.CancelNotification ();
		}
#pragma warning restore 0169

		static IntPtr id_cancelNotification;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='CrashReportDialog']/method[@name='cancelNotification' and count(parameter)=0]"
		[Register ("cancelNotification", "()V", "GetCancelNotificationHandler")]
		protected virtual unsafe void CancelNotification ()
		{
			if (id_cancelNotification == IntPtr.Zero)
				id_cancelNotification = JNIEnv.GetMethodID (class_ref, "cancelNotification", "()V");

			// When the instance is exactly CrashReportDialog, a normal virtual call is used. For a
			// subclass, the call skips Java's virtual dispatch and runs CrashReportDialog's own
			// Java method. Without that, a .NET override calling base.CancelNotification would be
			// routed back through the Java override into itself with no end.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_cancelNotification);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_cancelNotification);
		}

		/// <summary>
		/// Cached the same way as cb_cancelNotification, for onClick.
		/// </summary>
		static Delegate cb_onClick_Landroid_content_DialogInterface_I;
#pragma warning disable 0169
		static Delegate GetOnClick_Landroid_content_DialogInterface_IHandler ()
		{
			if (cb_onClick_Landroid_content_DialogInterface_I == null)
				cb_onClick_Landroid_content_DialogInterface_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnClick_Landroid_content_DialogInterface_I);
			return cb_onClick_Landroid_content_DialogInterface_I;
		}

		/// <summary>
		/// Both the receiver and the dialog argument are wrapped without taking ownership, and p1
		/// passes through as a plain int.
		/// </summary>
		static void n_OnClick_Landroid_content_DialogInterface_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Org.Acra.CrashReportDialog __this = global::Java.Lang.Object.GetObject<global::Org.Acra.CrashReportDialog> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterface p0 = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterface> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnClick (p0, p1);
		}
#pragma warning restore 0169

		static IntPtr id_onClick_Landroid_content_DialogInterface_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='CrashReportDialog']/method[@name='onClick' and count(parameter)=2 and parameter[1][@type='android.content.DialogInterface'] and parameter[2][@type='int']]"
		[Register ("onClick", "(Landroid/content/DialogInterface;I)V", "GetOnClick_Landroid_content_DialogInterface_IHandler")]
		public virtual unsafe void OnClick (global::Android.Content.IDialogInterface p0, int p1)
		{
			if (id_onClick_Landroid_content_DialogInterface_I == IntPtr.Zero)
				id_onClick_Landroid_content_DialogInterface_I = JNIEnv.GetMethodID (class_ref, "onClick", "(Landroid/content/DialogInterface;I)V");

			// Same virtual or nonvirtual choice as CancelNotification, so a .NET override calling
			// base.OnClick reaches the Java implementation exactly once.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_onClick_Landroid_content_DialogInterface_I, new JValue (p0), new JValue (p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_onClick_Landroid_content_DialogInterface_I, new JValue (p0), new JValue (p1));
		}

		static Delegate cb_onDismiss_Landroid_content_DialogInterface_;
#pragma warning disable 0169
		static Delegate GetOnDismiss_Landroid_content_DialogInterface_Handler ()
		{
			if (cb_onDismiss_Landroid_content_DialogInterface_ == null)
				cb_onDismiss_Landroid_content_DialogInterface_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnDismiss_Landroid_content_DialogInterface_);
			return cb_onDismiss_Landroid_content_DialogInterface_;
		}

		/// <summary>
		/// Wraps the receiver and the dialog argument without taking ownership, then dispatches to
		/// the virtual OnDismiss.
		/// </summary>
		static void n_OnDismiss_Landroid_content_DialogInterface_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.CrashReportDialog __this = global::Java.Lang.Object.GetObject<global::Org.Acra.CrashReportDialog> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterface p0 = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterface> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnDismiss (p0);
		}
#pragma warning restore 0169

		static IntPtr id_onDismiss_Landroid_content_DialogInterface_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='CrashReportDialog']/method[@name='onDismiss' and count(parameter)=1 and parameter[1][@type='android.content.DialogInterface']]"
		[Register ("onDismiss", "(Landroid/content/DialogInterface;)V", "GetOnDismiss_Landroid_content_DialogInterface_Handler")]
		public virtual unsafe void OnDismiss (global::Android.Content.IDialogInterface p0)
		{
			if (id_onDismiss_Landroid_content_DialogInterface_ == IntPtr.Zero)
				id_onDismiss_Landroid_content_DialogInterface_ = JNIEnv.GetMethodID (class_ref, "onDismiss", "(Landroid/content/DialogInterface;)V");

			// Same virtual or nonvirtual choice as CancelNotification, so a .NET override calling
			// base.OnDismiss does not loop back into itself.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_onDismiss_Landroid_content_DialogInterface_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_onDismiss_Landroid_content_DialogInterface_, new JValue (p0));
		}

	}
}
#pragma warning restore 1591
