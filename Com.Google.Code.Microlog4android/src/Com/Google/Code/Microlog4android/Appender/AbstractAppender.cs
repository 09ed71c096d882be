/*
 * Bridges a Java abstract appender class to C# over JNI, so managed code can call Java instances
 * and Java can call back into managed subclasses. AbstractAppender finds the Java class through
 * class_ref and caches each field and method ID in a static field the first time it is used.
 * Outgoing calls go through JNIEnv on the object's Handle. Incoming Java calls reach the static
 * n_* methods through the Get*Handler delegates named in the Register attributes, and those
 * methods look up the managed wrapper and dispatch to its abstract members.
 * AbstractAppenderInvoker is the concrete wrapper for Java-side instances and forwards each
 * abstract member back into Java.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;

namespace Com.Google.Code.Microlog4android.Appender {
	[global::Android.Runtime.Register ("com/google/code/microlog4android/appender/AbstractAppender", DoNotGenerateAcw=true)]
	public abstract class AbstractAppender : global::Java.Lang.Object, global::Com.Google.Code.Microlog4android.Appender.IAppender {

		/// <summary>
		/// JNI field ID for the Java boolean field logOpen; it stays zero until LogOpen is first
		/// read or written.
		/// </summary>
		static IntPtr logOpen_jfieldId;

		[global::Android.Runtime.Register ("logOpen")]
		protected bool LogOpen {
			get {
				// The getter and the setter both look the ID up lazily, because either may run
				// first. "Z" is the JNI signature for boolean, and the field is accessed directly
				// rather than through any Java accessor.
				if (logOpen_jfieldId == IntPtr.Zero)
					logOpen_jfieldId = JNIEnv.GetFieldID (class_ref, "logOpen", "Z");
				return JNIEnv.GetBooleanField (Handle, logOpen_jfieldId);
			}
			set {
				if (logOpen_jfieldId == IntPtr.Zero)
					logOpen_jfieldId = JNIEnv.GetFieldID (class_ref, "logOpen", "Z");
				JNIEnv.SetField (Handle, logOpen_jfieldId, value);
			}
		}

		/// <summary>
		/// Filled in by FindClass through the ref argument on the first class_ref access and reused
		/// afterwards.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/code/microlog4android/appender/AbstractAppender", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType are what IsLogOpen compares against to choose between a
		/// virtual and a non-virtual Java call.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
		protected override global::System.Type ThresholdType {
			get { return typeof (AbstractAppender); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this wrapper takes ownership of
		/// that reference.
		/// </summary>
		protected AbstractAppender (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor;
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public AbstractAppender ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle may already be set during construction, and in that case no second Java
			// object is created.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the Java instance is created from the subclass's own type,
			// so Java calls to overridden methods route back into managed code.
			if (GetType () != typeof (AbstractAppender)) {
				// SetHandle runs between StartCreateInstance and FinishCreateInstance, so the
				// wrapper owns the new local reference before the Java constructor is run.
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}
			// This path builds the Java class itself, using the <init> method ID cached on first
			// use.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		static IntPtr id_getFormatter;
		static IntPtr id_setFormatter_Lcom_google_code_microlog4android_format_Formatter_;
		public global::Com.Google.Code.Microlog4android.Format.IFormatter Formatter {
			[global::Android.Runtime.Register ("getFormatter", "()Lcom/google/code/microlog4android/format/Formatter;", "GetGetFormatterHandler")]
			get {
				if (id_getFormatter == IntPtr.Zero)
					id_getFormatter = JNIEnv.GetMethodID (class_ref, "getFormatter", "()Lcom/google/code/microlog4android/format/Formatter;");
				// TransferLocalRef lets the returned wrapper take ownership of the local reference
				// that CallObjectMethod produced.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Format.IFormatter> (JNIEnv.CallObjectMethod (Handle, id_getFormatter), JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setFormatter", "(Lcom/google/code/microlog4android/format/Formatter;)V", "GetSetFormatter_Lcom_google_code_microlog4android_format_Formatter_Handler")]
			set {
				if (id_setFormatter_Lcom_google_code_microlog4android_format_Formatter_ == IntPtr.Zero)
					id_setFormatter_Lcom_google_code_microlog4android_format_Formatter_ = JNIEnv.GetMethodID (class_ref, "setFormatter", "(Lcom/google/code/microlog4android/format/Formatter;)V");
				// The formatter is packed into a JValue, which passes its Java reference as the
				// single argument.
				JNIEnv.CallVoidMethod (Handle, id_setFormatter_Lcom_google_code_microlog4android_format_Formatter_, new JValue (value));
			}
		}

		/// <summary>
		/// The callback delegate is created once on first request and returned on every later call;
		/// Java reaches it through the connector name "GetIsLogOpenHandler" in the Register
		/// attribute.
		/// </summary>
		static Delegate cb_isLogOpen;
		static IntPtr id_isLogOpen;
		static Delegate GetIsLogOpenHandler ()
		{
			if (cb_isLogOpen == null)
				cb_isLogOpen = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsLogOpen);
			return cb_isLogOpen;
		}

		/// <summary>
		/// Entry point for Java calls to isLogOpen. DoNotTransfer is used because the reference
		/// belongs to the JNI call, not to the wrapper.
		/// </summary>
		static bool n_IsLogOpen (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Code.Microlog4android.Appender.AbstractAppender __this = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Appender.AbstractAppender> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsLogOpen;
		}

		public virtual bool IsLogOpen {
			[global::Android.Runtime.Register ("isLogOpen", "()Z", "GetIsLogOpenHandler")]
			get {
				if (id_isLogOpen == IntPtr.Zero)
					id_isLogOpen = JNIEnv.GetMethodID (class_ref, "isLogOpen", "()Z");
				// On an exact wrapper type, a normal virtual call is made. A managed subclass
				// calling base.IsLogOpen gets a non-virtual call to the Java implementation,
				// because a virtual call would route back through n_IsLogOpen to the same override
				// and loop.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isLogOpen);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_isLogOpen);
			}
		}

		/// <summary>
		/// Clear, Close, DoLog, Open and LogSize follow the same lazy delegate-caching pattern,
		/// each with its own static cache field.
		/// </summary>
		static Delegate cb_clear;
#pragma warning disable 0169
		static Delegate GetClearHandler ()
		{
			if (cb_clear == null)
				cb_clear = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Clear);
			return cb_clear;
		}

		static void n_Clear (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Code.Microlog4android.Appender.AbstractAppender __this = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Appender.AbstractAppender> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Clear ();
		}
#pragma warning restore 0169

		static Delegate cb_close;
#pragma warning disable 0169
		static Delegate GetCloseHandler ()
		{
			if (cb_close == null)
				cb_close = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Close);
			return cb_close;
		}

		static void n_Close (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Code.Microlog4android.Appender.AbstractAppender __this = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Appender.AbstractAppender> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Close ();
		}
#pragma warning restore 0169

		static Delegate cb_doLog_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_;
#pragma warning disable 0169
		static Delegate GetDoLog_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_Handler ()
		{
			if (cb_doLog_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_ == null)
				cb_doLog_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, long, IntPtr, IntPtr, IntPtr>) n_DoLog_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_);
			return cb_doLog_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_;
		}

		/// <summary>
		/// Each JNI argument is converted before dispatch. The two strings are copied into managed
		/// strings, the long is passed by value, and Level, Object and Throwable are looked up as
		/// wrappers without taking ownership.
		/// </summary>
		static void n_DoLog_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, long p2, IntPtr native_p3, IntPtr native_p4, IntPtr native_p5)
		{
			global::Com.Google.Code.Microlog4android.Appender.AbstractAppender __this = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Appender.AbstractAppender> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Code.Microlog4android.Level p3 = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Level> (native_p3, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p4 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p4, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Throwable p5 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_p5, JniHandleOwnership.DoNotTransfer);
			__this.DoLog (p0, p1, p2, p3, p4, p5);
		}
#pragma warning restore 0169

		static Delegate cb_open;
#pragma warning disable 0169
		static Delegate GetOpenHandler ()
		{
			if (cb_open == null)
				cb_open = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Open);
			return cb_open;
		}

		static void n_Open (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Code.Microlog4android.Appender.AbstractAppender __this = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Appender.AbstractAppender> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Open ();
		}
#pragma warning restore 0169

		static Delegate cb_getLogSize;
#pragma warning disable 0169
		static Delegate GetGetLogSizeHandler ()
		{
			if (cb_getLogSize == null)
				cb_getLogSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetLogSize);
			return cb_getLogSize;
		}

		static long n_GetLogSize (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Code.Microlog4android.Appender.AbstractAppender __this = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Appender.AbstractAppender> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.LogSize;
		}
#pragma warning restore 0169

		/// <summary>
		/// These abstract members are the contract a managed subclass implements; the Register
		/// attributes bind each one to its Java method and to the handler above.
		/// </summary>
		[global::Android.Runtime.Register ("clear", "()V", "GetClearHandler")]
		public abstract void Clear ();

		[global::Android.Runtime.Register ("close", "()V", "GetCloseHandler")]
		public abstract void Close ();

		[global::Android.Runtime.Register ("doLog", "(Ljava/lang/String;Ljava/lang/String;JLcom/google/code/microlog4android/Level;Ljava/lang/Object;Ljava/lang/Throwable;)V", "GetDoLog_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_Handler")]
		public abstract void DoLog (string p0, string p1, long p2, global::Com.Google.Code.Microlog4android.Level p3, global::Java.Lang.Object p4, global::Java.Lang.Throwable p5);

		[global::Android.Runtime.Register ("open", "()V", "GetOpenHandler")]
		public abstract void Open ();

		/// <summary>
		/// Java reads this through getLogSize, which n_GetLogSize turns into a call to this getter.
		/// </summary>
		public abstract long LogSize {
			[global::Android.Runtime.Register ("getLogSize", "()J", "GetGetLogSizeHandler")]
			get;
		}

		/// <summary>
		/// Mirrors the Java constant SIZE_UNDEFINED with the same value, -1.
		/// </summary>
		public static class InterfaceConsts {

			[global::Android.Runtime.Register ("SIZE_UNDEFINED")]
			public const int SizeUndefined = (int) (-1);
		}
	}

	/// <summary>
	/// Concrete wrapper used when a Java appender object has to be represented as AbstractAppender;
	/// every member call goes to the Java object.
	/// </summary>
	[global::Android.Runtime.Register ("com/google/code/microlog4android/appender/AbstractAppender", DoNotGenerateAcw=true)]
	internal class AbstractAppenderInvoker : AbstractAppender {

		public AbstractAppenderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Returning the invoker's own type keeps GetType() == ThresholdType true for invoker
		/// instances, so IsLogOpen makes the normal virtual Java call.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (AbstractAppenderInvoker); }
		}

		static IntPtr id_clear;
		[global::Android.Runtime.Register ("clear", "()V", "GetClearHandler")]
		public override void Clear ()
		{
			// Each method ID is looked up once against the Java class and cached in its static
			// field.
			if (id_clear == IntPtr.Zero)
				id_clear = JNIEnv.GetMethodID (class_ref, "clear", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_clear);
		}

		static IntPtr id_close;
		[global::Android.Runtime.Register ("close", "()V", "GetCloseHandler")]
		public override void Close ()
		{
			if (id_close == IntPtr.Zero)
				id_close = JNIEnv.GetMethodID (class_ref, "close", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_close);
		}

		static IntPtr id_doLog_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_;
		[global::Android.Runtime.Register ("doLog", "(Ljava/lang/String;Ljava/lang/String;JLcom/google/code/microlog4android/Level;Ljava/lang/Object;Ljava/lang/Throwable;)V", "GetDoLog_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_Handler")]
		public override void DoLog (string p0, string p1, long p2, global::Com.Google.Code.Microlog4android.Level p3, global::Java.Lang.Object p4, global::Java.Lang.Throwable p5)
		{
			if (id_doLog_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_doLog_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "doLog", "(Ljava/lang/String;Ljava/lang/String;JLcom/google/code/microlog4android/Level;Ljava/lang/Object;Ljava/lang/Throwable;)V");

			// The strings are made into Java strings held as local references and deleted once the
			// call returns, so repeated logging does not pile up local references. The other
			// arguments go straight into JValue.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JNIEnv.CallVoidMethod (Handle, id_doLog_Ljava_lang_String_Ljava_lang_String_JLcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_, new JValue (native_p0), new JValue (native_p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		static IntPtr id_open;
		[global::Android.Runtime.Register ("open", "()V", "GetOpenHandler")]
		public override void Open ()
		{
			if (id_open == IntPtr.Zero)
				id_open = JNIEnv.GetMethodID (class_ref, "open", "()V");
			// Calls Java open() virtually on the wrapped object with no arguments.
			JNIEnv.CallVoidMethod  (Handle, id_open);
		}

		static IntPtr id_getLogSize;
		public override long LogSize {
			[global::Android.Runtime.Register ("getLogSize", "()J", "GetGetLogSizeHandler")]
			get {
				if (id_getLogSize == IntPtr.Zero)
					id_getLogSize = JNIEnv.GetMethodID (class_ref, "getLogSize", "()J");
				// The Java long result ("J" in the signature) comes back directly as a C# long.
				return JNIEnv.CallLongMethod  (Handle, id_getLogSize);
			}
		}

	}
}
