/*
 * Wraps the Java PatternFormatter class so managed code can create it, read and set its pattern,
 * and call format through JNI. Each member looks up its Java method ID once, caches it in a static
 * field, and then calls through Handle. When the object is a managed subclass, calls go
 * non-virtually to this Java class. Java's own calls to format come back through the registered
 * handler to the managed override.
 */
using System;
using Android.Runtime;

namespace Com.Google.Code.Microlog4android.Format {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.code.microlog4android.format']/class[@name='PatternFormatter']"
	[global::Android.Runtime.Register ("com/google/code/microlog4android/format/PatternFormatter", DoNotGenerateAcw=true)]
	public class PatternFormatter : global::Java.Lang.Object, global::Com.Google.Code.Microlog4android.Format.IFormatter {

		/// <summary>
		/// Reference to the Java class, filled by FindClass the first time class_ref is read and
		/// reused afterwards.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/code/microlog4android/format/PatternFormatter", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType let the calls below tell an object of exactly this
		/// class, which gets a virtual call, from a subclass, which gets a non-virtual call into
		/// this class's Java method.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PatternFormatter); }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer value says whether the wrapper takes over
		/// the reference.
		/// </summary>
		protected PatternFormatter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.code.microlog4android.format']/class[@name='PatternFormatter']/constructor[@name='PatternFormatter' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe PatternFormatter ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already set, that Java object is kept and no new one is created.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass gets its own Java peer so that Java reaches its Format override.
			if (GetType () != typeof (PatternFormatter)) {
				// For a subclass the Java object is built from the managed type, so its Java class
				// can route format back to the managed override.
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}
			// The constructor ID is looked up once and shared by all later instances.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		static IntPtr id_getPattern;
		static IntPtr id_setPattern_Ljava_lang_String_;
		public virtual unsafe string Pattern {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.format']/class[@name='PatternFormatter']/method[@name='getPattern' and count(parameter)=0]"
			[Register ("getPattern", "()Ljava/lang/String;", "")]
			get {
				// A method ID stays valid while its class is loaded, so each one is looked up once
				// and kept in a static field.
				if (id_getPattern == IntPtr.Zero)
					id_getPattern = JNIEnv.GetMethodID (class_ref, "getPattern", "()Ljava/lang/String;");
				// Virtual for this exact type; for a subclass, a non-virtual call into this
				// class's getPattern.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getPattern), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getPattern), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.format']/class[@name='PatternFormatter']/method[@name='setPattern' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setPattern", "(Ljava/lang/String;)V", "")]
			set {
				if (id_setPattern_Ljava_lang_String_ == IntPtr.Zero)
					id_setPattern_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setPattern", "(Ljava/lang/String;)V");
				// The value becomes a temporary local reference that is deleted after the call,
				// whichever branch ran.
				IntPtr native_value = JNIEnv.NewString (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setPattern_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setPattern_Ljava_lang_String_, new JValue (native_value));
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Holds the delegate so it is built once and stays referenced for as long as Java may call
		/// it.
		/// </summary>
		static Delegate cb_format_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_;
#pragma warning disable 0169
		/// <summary>
		/// Java's format call on a subclass's Java object is routed to the delegate returned here,
		/// as named in the Register attribute on Format.
		/// </summary>
		static Delegate GetFormat_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_Handler ()
		{
			if (cb_format_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_ == null)
				cb_format_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, long, IntPtr, IntPtr, IntPtr, IntPtr>) n_Format_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_);
			return cb_format_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_;
		}

		/// <summary>
		/// Java calls back here when a managed subclass overrides Format; the formatted line goes
		/// back as a new Java string.
		/// </summary>
		static IntPtr n_Format_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, long p2, IntPtr native_p3, IntPtr native_p4, IntPtr native_p5)
		{
			// The arguments arrive as handles still owned by the caller, hence DoNotTransfer: the
			// wrappers must not free them.
			global::Com.Google.Code.Microlog4android.Format.PatternFormatter __this = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Format.PatternFormatter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Code.Microlog4android.Level p3 = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Level> (native_p3, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p4 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p4, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Throwable p5 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_p5, JniHandleOwnership.DoNotTransfer);
			// The result goes back to Java as a new string reference.
			return JNIEnv.NewString (__this.Format (p0, p1, p2, p3, p4, p5));
		}
#pragma warning restore 0169

		/// <summary>
		/// ID of Java's format method, looked up on the first managed call.
		/// </summary>
		static IntPtr id_format_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.format']/class[@name='PatternFormatter']/method[@name='format' and count(parameter)=6]"
		[Register ("format", "(Ljava/lang/String;Ljava/lang/String;JLcom/google/code/microlog4android/Level;Ljava/lang/Object;Ljava/lang/Throwable;)Ljava/lang/String;", "GetFormat_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_Handler")]
		public virtual unsafe string Format (string p0, string p1, long p2, global::Com.Google.Code.Microlog4android.Level p3, global::Java.Lang.Object p4, global::Java.Lang.Throwable p5)
		{
			if (id_format_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_format_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "format", "(Ljava/lang/String;Ljava/lang/String;JLcom/google/code/microlog4android/Level;Ljava/lang/Object;Ljava/lang/Throwable;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// Only the two strings are temporary references; the other arguments pass as they are.
			string __ret;
			// For a subclass the call is non-virtual, so a managed override that calls base.Format
			// reaches the Java method instead of coming back to itself through the Java object.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_format_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_, new JValue (native_p0), new JValue (native_p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_format_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_, new JValue (native_p0), new JValue (native_p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5)), JniHandleOwnership.TransferLocalRef);
			// The two strings are deleted only after the result has been read into a managed
			// string.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}

	}
}
