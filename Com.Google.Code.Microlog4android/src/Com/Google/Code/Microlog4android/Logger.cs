using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;


namespace Com.Google.Code.Microlog4android {
	/// <summary>
	/// <para>The central class to do logging  with microlog .    </para><para> Extend this class in which you want to do a logging.  </para>
	/// </summary>
	/// <java-name>
	/// com/google/code/microlog4android/Logger
	/// </java-name>
	[global::Android.Runtime.Register ("com/google/code/microlog4android/Logger", DoNotGenerateAcw=true)]
	public sealed partial class Logger : global::Java.Lang.Object {

		/// <summary>
		/// This caches the JNI field ID of DEFAULT_LOG_LEVEL. Zero means it has not been resolved
		/// yet. The getter and the setter share it, so whichever runs first does the lookup.
		/// </summary>
		static IntPtr DEFAULT_LOG_LEVEL_jfieldId;

		/// <java-name>
		/// DEFAULT_CLIENT_ID
		/// </java-name>
		[Register ("DEFAULT_CLIENT_ID")]
		public const string DefaultClientId = "Microlog";

		/// <java-name>
		/// DEFAULT_LOG_LEVEL
		/// </java-name>
		[Register ("DEFAULT_LOG_LEVEL")]
		public static global::Com.Google.Code.Microlog4android.Level DefaultLogLevel {
			get {
				// The lookup is needed only once per process. The signature string must match the
				// Java field type exactly, or the lookup fails.
				if (DEFAULT_LOG_LEVEL_jfieldId == IntPtr.Zero)
					DEFAULT_LOG_LEVEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULT_LOG_LEVEL", "Lcom/google/code/microlog4android/Level;");
				// The static field value comes back as a new local reference.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DEFAULT_LOG_LEVEL_jfieldId);
				// TransferLocalRef hands that local reference to the returned wrapper, which takes
				// care of releasing it. A null field yields a null Level.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Level> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DEFAULT_LOG_LEVEL_jfieldId == IntPtr.Zero)
					DEFAULT_LOG_LEVEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULT_LOG_LEVEL", "Lcom/google/code/microlog4android/Level;");
				// A local reference is made just for the JNI call. The Java field keeps its own
				// reference to the object after the store.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DEFAULT_LOG_LEVEL_jfieldId, native_value);
				// The temporary local reference is freed right after the store so repeated sets do
				// not fill the local reference table.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// This holds the class reference that FindClass fills in through the ref argument. Later
		/// reads of class_ref then reuse it instead of searching again.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every method ID and field ID below is resolved against this class, so the name string
		/// must match the registered Java class.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/code/microlog4android/Logger", ref java_class_handle);
			}
		}

		/// <summary>
		/// These two overrides name Logger's Java class and managed type for the runtime's
		/// method-calling logic.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Logger); }
		}

		/// <summary>
		/// This constructor wraps an existing Java reference. The transfer flag decides whether the
		/// wrapper takes ownership of that reference.
		/// </summary>
		internal Logger (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		/// <java-name>
		/// com/google/code/microlog4android/Logger
		/// </java-name>
		[Register (".ctor", "(Ljava/lang/String;Lcom/google/code/microlog4android/repository/CommonLoggerRepository;)V", "")]
		public Logger (string p0, global::Com.Google.Code.Microlog4android.Repository.ICommonLoggerRepository p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when Java created this object first and the runtime is only
			// attaching the managed side. In that case no second Java Logger may be built, so the
			// constructor returns here.
			if (Handle != IntPtr.Zero)
				return;

			// The name is turned into a JNI local string reference before the branch, because both
			// ways of building the object pass it to the Java constructor. It is released again on
			// each path once the Java constructor has finished.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// When the runtime type is not exactly Logger, the Java object is created by looking
			// up the constructor on the class registered for that runtime type rather than on
			// class_ref.
			if (GetType () != typeof (Logger)) {
				// StartCreateInstance allocates the Java object and SetHandle binds it to this
				// wrapper before the Java constructor runs. Any call back into managed code during
				// construction can then find this instance. TransferLocalRef lets the wrapper take
				// over and replace the returned local reference.
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Lcom/google/code/microlog4android/repository/CommonLoggerRepository;)V", new JValue (native_p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				// FinishCreateInstance runs the Java constructor on the object allocated above,
				// with the same signature and arguments. Both steps must agree, or the wrong
				// constructor is chosen.
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Lcom/google/code/microlog4android/repository/CommonLoggerRepository;)V", new JValue (native_p0), new JValue (p1));
				// The string reference is freed before the early return. Otherwise this path would
				// leak one JNI local reference per logger created.
				JNIEnv.DeleteLocalRef (native_p0);
				return;
			}
			// A zero ID means the constructor has not been looked up yet. It is fetched once and
			// reused by later constructions. Two threads racing here both store the same ID, so
			// the race is harmless.
			if (id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_repository_CommonLoggerRepository_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_repository_CommonLoggerRepository_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Lcom/google/code/microlog4android/repository/CommonLoggerRepository;)V");
			// This uses the same two-step creation as the branch above, but against the cached
			// Logger constructor ID.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_repository_CommonLoggerRepository_, new JValue (native_p0), new JValue (p1)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_repository_CommonLoggerRepository_, new JValue (native_p0), new JValue (p1));
			// The Java constructor has run, so the temporary string reference is no longer needed.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <java-name>
		/// com/google/code/microlog4android/Logger
		/// </java-name>
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public Logger (string p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// This returns early, as in the two-argument constructor, when the Java peer already
			// exists.
			if (Handle != IntPtr.Zero)
				return;

			// This string reference is shared by both creation paths and freed at the end of each
			// one.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			if (GetType () != typeof (Logger)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", new JValue (native_p0)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_p0));
				// The string is freed before returning so the runtime-type path does not leak it.
				JNIEnv.DeleteLocalRef (native_p0);
				return;
			}
			// The one-argument constructor ID is looked up lazily, only on first use of this path.
			if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, new JValue (native_p0)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, new JValue (native_p0));
			// The reference is released once FinishCreateInstance has returned.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// These are cached JNI method IDs, one per Java overload. Each starts at zero and is
		/// filled on the first call of its member. An ID stays valid as long as the class stays
		/// loaded, so it is never refreshed.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_repository_CommonLoggerRepository_;
		static IntPtr id_ctor_Ljava_lang_String_;
		static IntPtr id_getClientID;
		static IntPtr id_setClientID_Ljava_lang_String_;
		static IntPtr id_getEffectiveLevel;
		static IntPtr id_isDebugEnabled;
		static IntPtr id_isInfoEnabled;
		static IntPtr id_isTraceEnabled;
		static IntPtr id_getLevel;
		static IntPtr id_setLevel_Lcom_google_code_microlog4android_Level_;
		static IntPtr id_getName;
		static IntPtr id_getNumberOfAppenders;
		static IntPtr id_addAppender_Lcom_google_code_microlog4android_appender_Appender_;
		static IntPtr id_close;
		static IntPtr id_debug_Ljava_lang_Object_;
		static IntPtr id_debug_Ljava_lang_Object_Ljava_lang_Throwable_;
		static IntPtr id_error_Ljava_lang_Object_;
		static IntPtr id_error_Ljava_lang_Object_Ljava_lang_Throwable_;
		static IntPtr id_fatal_Ljava_lang_Object_;
		static IntPtr id_fatal_Ljava_lang_Object_Ljava_lang_Throwable_;
		static IntPtr id_getAppender_I;
		static IntPtr id_info_Ljava_lang_Object_;
		static IntPtr id_info_Ljava_lang_Object_Ljava_lang_Throwable_;
		static IntPtr id_log_Lcom_google_code_microlog4android_Level_Ljava_lang_Object_;
		static IntPtr id_log_Lcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_;
		static IntPtr id_removeAllAppenders;
		static IntPtr id_removeAppender_Lcom_google_code_microlog4android_appender_Appender_;
		static IntPtr id_resetLogger;
		static IntPtr id_setCommonRepository_Lcom_google_code_microlog4android_repository_CommonLoggerRepository_;
		static IntPtr id_trace_Ljava_lang_Object_;
		static IntPtr id_trace_Ljava_lang_Object_Ljava_lang_Throwable_;
		static IntPtr id_warn_Ljava_lang_Object_;
		static IntPtr id_warn_Ljava_lang_Object_Ljava_lang_Throwable_;

		/// <java-name>
		/// getClientID
		/// </java-name>
		public string ClientID {
			[Register ("getClientID", "()Ljava/lang/String;", "GetGetClientIDHandler")]
			get {
				if (id_getClientID == IntPtr.Zero)
					id_getClientID = JNIEnv.GetMethodID (class_ref, "getClientID", "()Ljava/lang/String;");
				// The returned string is a local reference. GetString with TransferLocalRef
				// converts it and releases it.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getClientID), JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setClientID", "(Ljava/lang/String;)V", "GetSetClientID_Ljava_lang_String_Handler")]
			set {
				if (id_setClientID_Ljava_lang_String_ == IntPtr.Zero)
					id_setClientID_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setClientID", "(Ljava/lang/String;)V");
				// The client id is copied into a new Java string for the call and freed straight
				// after, because the Java side keeps whatever reference it needs.
				IntPtr native_value = JNIEnv.NewString (value);
				JNIEnv.CallVoidMethod (Handle, id_setClientID_Ljava_lang_String_, new JValue (native_value));
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// <para>Gets the Log-Level. </para>
		/// </summary>
		/// <returns>
		/// <para>  the current Log-Level.</para>
		/// </returns>
		/// <java-name>
		/// getEffectiveLevel
		/// </java-name>
		public global::Com.Google.Code.Microlog4android.Level EffectiveLevel {
			[Register ("getEffectiveLevel", "()Lcom/google/code/microlog4android/Level;", "GetGetEffectiveLevelHandler")]
			get {
				if (id_getEffectiveLevel == IntPtr.Zero)
					id_getEffectiveLevel = JNIEnv.GetMethodID (class_ref, "getEffectiveLevel", "()Lcom/google/code/microlog4android/Level;");
				// This may differ from Level: it is the level actually applied to this logger. The
				// returned reference is owned by the new wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Level> (JNIEnv.CallObjectMethod  (Handle, id_getEffectiveLevel), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <java-name>
		/// isDebugEnabled
		/// </java-name>
		/// <summary>
		/// <para>Tests, whether the logging of DEBUG Event (logging level "DEBUG" and above ("Info", "ERROR" and "FATAL" )) is logged by this logger. You should use this method, if some code should  execute during logging debug messages only.. </para>
		/// </summary>
		/// <returns>
		/// <para>  true  if this logger is enabled for level DEBUG, false  otherwise .</para>
		/// </returns>
		public bool IsDebugEnabled {
			[Register ("isDebugEnabled", "()Z", "GetIsDebugEnabledHandler")]
			get {
				if (id_isDebugEnabled == IntPtr.Zero)
					id_isDebugEnabled = JNIEnv.GetMethodID (class_ref, "isDebugEnabled", "()Z");
				// Callers can test this before building costly debug messages, so the work is
				// skipped when the logger would discard them.
				return JNIEnv.CallBooleanMethod  (Handle, id_isDebugEnabled);
			}
		}

		/// <java-name>
		/// isInfoEnabled
		/// </java-name>
		/// <summary>
		/// <para>Tests, whether the logging of INFO Event (logging level "INFO" and above ("Error" and "FATAL" )) is logged by this logger. You should use this method, if some code should  execute during logging informational messages only.. </para>
		/// </summary>
		/// <returns>
		/// <para>  true  if this logger is enabled for level INFO, false  otherwise .</para>
		/// </returns>
		public bool IsInfoEnabled {
			[Register ("isInfoEnabled", "()Z", "GetIsInfoEnabledHandler")]
			get {
				if (id_isInfoEnabled == IntPtr.Zero)
					id_isInfoEnabled = JNIEnv.GetMethodID (class_ref, "isInfoEnabled", "()Z");
				return JNIEnv.CallBooleanMethod  (Handle, id_isInfoEnabled);
			}
		}

		/// <java-name>
		/// isTraceEnabled
		/// </java-name>
		/// <summary>
		/// <para>Tests, whether the logging of TRACE Event (logging level "TRACE" and below ) is logged by this logger. You should use this method, if some code should  execute during logging debug/verbose messages only.. </para>
		/// </summary>
		/// <returns>
		/// <para>  true  if this logger is enabled for level TRACE, false  otherwise .</para>
		/// </returns>
		public bool IsTraceEnabled {
			[Register ("isTraceEnabled", "()Z", "GetIsTraceEnabledHandler")]
			get {
				if (id_isTraceEnabled == IntPtr.Zero)
					id_isTraceEnabled = JNIEnv.GetMethodID (class_ref, "isTraceEnabled", "()Z");
				return JNIEnv.CallBooleanMethod  (Handle, id_isTraceEnabled);
			}
		}

		/// <java-name>
		/// getLevel
		/// </java-name>
		/// <summary>
		/// <para>Gets the Log-Level. </para>
		/// </summary>
		/// <returns>
		/// <para>  the current Log-Level.</para>
		/// </returns>
		/// <java-name>
		/// getLevel
		/// </java-name>
		public global::Com.Google.Code.Microlog4android.Level Level {
			[Register ("getLevel", "()Lcom/google/code/microlog4android/Level;", "GetGetLevelHandler")]
			get {
				if (id_getLevel == IntPtr.Zero)
					id_getLevel = JNIEnv.GetMethodID (class_ref, "getLevel", "()Lcom/google/code/microlog4android/Level;");
				// The level object is wrapped with ownership of its local reference, so no
				// explicit delete follows here.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Level> (JNIEnv.CallObjectMethod  (Handle, id_getLevel), JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setLevel", "(Lcom/google/code/microlog4android/Level;)V", "GetSetLevel_Lcom_google_code_microlog4android_Level_Handler")]
			set {
				if (id_setLevel_Lcom_google_code_microlog4android_Level_ == IntPtr.Zero)
					id_setLevel_Lcom_google_code_microlog4android_Level_ = JNIEnv.GetMethodID (class_ref, "setLevel", "(Lcom/google/code/microlog4android/Level;)V");
				// The value is passed as an existing object reference, so no temporary local
				// reference is made or freed.
				JNIEnv.CallVoidMethod (Handle, id_setLevel_Lcom_google_code_microlog4android_Level_, new JValue (value));
			}
		}

		/// <java-name>
		/// getName
		/// </java-name>
		/// <summary>
		/// <para>Gets the name of this logger. </para>
		/// </summary>
		/// <returns>
		/// <para>  the name of this logger.</para>
		/// </returns>
		/// <java-name>
		/// getName
		/// </java-name>
		public string Name {
			[Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
			get {
				if (id_getName == IntPtr.Zero)
					id_getName = JNIEnv.GetMethodID (class_ref, "getName", "()Ljava/lang/String;");
				// The local string reference from getName is released by GetString.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getName), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <java-name>
		/// getNumberOfAppenders
		/// </java-name>
		/// <summary>
		/// <para>Gets the number of appenders, that are assigned to this logger. </para>
		/// </summary>
		/// <returns>
		/// <para> The number of appenders, that are assigned to this logger. </para>
		/// </returns>
		/// <java-name>
		/// getNumberOfAppenders
		/// </java-name>
		public int NumberOfAppenders {
			[Register ("getNumberOfAppenders", "()I", "GetGetNumberOfAppendersHandler")]
			get {
				if (id_getNumberOfAppenders == IntPtr.Zero)
					id_getNumberOfAppenders = JNIEnv.GetMethodID (class_ref, "getNumberOfAppenders", "()I");
				// This count sets the range for GetAppender: valid indexes run from 0 to one less
				// than this value.
				return JNIEnv.CallIntMethod  (Handle, id_getNumberOfAppenders);
			}
		}


		/// <java-name>
		/// addAppender
		/// </java-name>
		/// <summary>
		/// <para>Adds an appender to this logger.  </para>
		/// </summary>
		/// <java-params>
		/// <para>A appender that should be used from this logger to log.  </para>
		/// </java-params>
		/// <java-name>
		/// addAppender
		/// </java-name>
		[Register ("addAppender", "(Lcom/google/code/microlog4android/appender/Appender;)V", "")]
		public void AddAppender (global::Com.Google.Code.Microlog4android.Appender.IAppender p0)
		{
			if (id_addAppender_Lcom_google_code_microlog4android_appender_Appender_ == IntPtr.Zero)
				id_addAppender_Lcom_google_code_microlog4android_appender_Appender_ = JNIEnv.GetMethodID (class_ref, "addAppender", "(Lcom/google/code/microlog4android/appender/Appender;)V");
			// The appender's Java handle is passed as is. The logger then holds it on the Java
			// side until it is removed.
			JNIEnv.CallVoidMethod (Handle, id_addAppender_Lcom_google_code_microlog4android_appender_Appender_, new JValue (p0));
		}


		/// <java-name>
		/// close
		/// </java-name>
		/// <summary>
		/// <para>Closes this Logger. </para>
		/// </summary>
		/// <java-name>
		/// close
		/// </java-name>
		[Register ("close", "()V", "")]
		public void Close ()
		{
			if (id_close == IntPtr.Zero)
				id_close = JNIEnv.GetMethodID (class_ref, "close", "()V");
			// The Java close method is called on this handle. The managed wrapper stays usable as
			// an object afterwards.
			JNIEnv.CallVoidMethod (Handle, id_close);
		}


		/// <java-name>
		/// debug
		/// </java-name>
		/// <summary>
		/// <para>Logs a message with the DEBUG level. If the message implements the Component interface, the corresponding XML representation is logged. See the configuration guide for details about message rendering.. </para>
		/// <para>param message the message to log . </para>
		/// </summary>
		/// <java-name>
		/// debug
		/// </java-name>
		[Register ("debug", "(Ljava/lang/Object;)V", "")]
		public void Debug (global::Java.Lang.Object p0)
		{
			if (id_debug_Ljava_lang_Object_ == IntPtr.Zero)
				id_debug_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "debug", "(Ljava/lang/Object;)V");
			// The message is any Java object, so managed strings must be wrapped as Java objects
			// before being passed.
			JNIEnv.CallVoidMethod (Handle, id_debug_Ljava_lang_Object_, new JValue (p0));
		}


		/// <java-name>
		/// debug
		/// </java-name>
		/// <summary>
		/// <para>Logs a message with the DEBUG level including the stack trace of the {@link Throwable} <code>throwable</code> passed as parameter. See the configuration guide for details about message rendering.. </para>
		/// <para>param message the message to log . param throwable the exception to log, including it's stack trace . </para>
		/// </summary>
		/// <java-name>
		/// debug
		/// </java-name>
		[Register ("debug", "(Ljava/lang/Object;Ljava/lang/Throwable;)V", "")]
		public void Debug (global::Java.Lang.Object p0, global::Java.Lang.Throwable p1)
		{
			if (id_debug_Ljava_lang_Object_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_debug_Ljava_lang_Object_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "debug", "(Ljava/lang/Object;Ljava/lang/Throwable;)V");
			// The throwable goes in as a second argument so the Java side can log its stack trace
			// next to the message.
			JNIEnv.CallVoidMethod (Handle, id_debug_Ljava_lang_Object_Ljava_lang_Throwable_, new JValue (p0), new JValue (p1));
		}


		/// <java-name>
		/// error
		/// </java-name>
		/// <summary>
		/// <para>Logs a message with the ERROR level. If the message implements the Component interface, the corresponding XML representation is logged. See the configuration guide for details about message rendering.. </para>
		/// <para>param message the message to log . </para>
		/// </summary>
		/// <java-name>
		/// error
		/// </java-name>
		[Register ("error", "(Ljava/lang/Object;)V", "")]
		public void Error (global::Java.Lang.Object p0)
		{
			if (id_error_Ljava_lang_Object_ == IntPtr.Zero)
				id_error_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "error", "(Ljava/lang/Object;)V");
			JNIEnv.CallVoidMethod (Handle, id_error_Ljava_lang_Object_, new JValue (p0));
		}


		/// <java-name>
		/// error
		/// </java-name>
		/// <summary>
		/// <para>Logs a message with the ERROR level including the stack trace of the {@link Throwable} <code>throwable</code> passed as parameter. See the configuration guide for details about message rendering.. </para>
		/// <para>param message the message to log . param throwable the exception to log, including it's stack trace . </para>
		/// </summary>
		/// <java-name>
		/// error
		/// </java-name>
		[Register ("error", "(Ljava/lang/Object;Ljava/lang/Throwable;)V", "")]
		public void Error (global::Java.Lang.Object p0, global::Java.Lang.Throwable p1)
		{
			if (id_error_Ljava_lang_Object_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_error_Ljava_lang_Object_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "error", "(Ljava/lang/Object;Ljava/lang/Throwable;)V");
			JNIEnv.CallVoidMethod (Handle, id_error_Ljava_lang_Object_Ljava_lang_Throwable_, new JValue (p0), new JValue (p1));
		}


		/// <java-name>
		/// fatal
		/// </java-name>
		/// <summary>
		/// <para>Logs a message with the FATAL level. If the message implements the Component interface, the corresponding XML representation is logged. See the configuration guide for details about message rendering.. </para>
		/// <para>param message the message to log . </para>
		/// </summary>
		/// <java-name>
		/// fatal
		/// </java-name>
		[Register ("fatal", "(Ljava/lang/Object;)V", "")]
		public void Fatal (global::Java.Lang.Object p0)
		{
			if (id_fatal_Ljava_lang_Object_ == IntPtr.Zero)
				id_fatal_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "fatal", "(Ljava/lang/Object;)V");
			JNIEnv.CallVoidMethod (Handle, id_fatal_Ljava_lang_Object_, new JValue (p0));
		}


		/// <java-name>
		/// fatal
		/// </java-name>
		/// <summary>
		/// <para>Logs a message with the FATAL level  including the stack trace of the {@link Throwable} <code>throwable</code> passed as parameter. See the configuration guide for details about message rendering.. </para>
		/// <para>param message the message to log . param throwable the exception to log, including it's stack trace . </para>
		/// </summary>
		/// <java-name>
		/// fatal
		/// </java-name>
		[Register ("fatal", "(Ljava/lang/Object;Ljava/lang/Throwable;)V", "")]
		public void Fatal (global::Java.Lang.Object p0, global::Java.Lang.Throwable p1)
		{
			if (id_fatal_Ljava_lang_Object_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_fatal_Ljava_lang_Object_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "fatal", "(Ljava/lang/Object;Ljava/lang/Throwable;)V");
			JNIEnv.CallVoidMethod (Handle, id_fatal_Ljava_lang_Object_Ljava_lang_Throwable_, new JValue (p0), new JValue (p1));
		}


		/// <java-name>
		/// getAppender
		/// </java-name>
		/// <summary>
		/// <para>Gets the appender with index i. </para>
		/// </summary>
		/// <java-params>
		/// <para> the index of the appender. </para>
		/// </java-params>
		/// <returns>
		/// <para>    Appender , that is stored at index i.</para>
		/// </returns>
		/// <java-name>
		/// getAppender
		/// </java-name>
		[Register ("getAppender", "(I)Lcom/google/code/microlog4android/appender/Appender;", "")]
		public global::Com.Google.Code.Microlog4android.Appender.IAppender GetAppender (int p0)
		{
			if (id_getAppender_I == IntPtr.Zero)
				id_getAppender_I = JNIEnv.GetMethodID (class_ref, "getAppender", "(I)Lcom/google/code/microlog4android/appender/Appender;");
			// The appender comes back as a local reference that the returned wrapper takes over.
			// The index must lie within NumberOfAppenders.
			return global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Appender.IAppender> (JNIEnv.CallObjectMethod (Handle, id_getAppender_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}


		/// <java-name>
		/// info
		/// </java-name>
		/// <summary>
		/// <para>Logs a message with the INFO level. If the message implements the Component interface, the corresponding XML representation is logged. See the configuration guide for details about message rendering.. </para>
		/// <para>param message the message to log . </para>
		/// </summary>
		/// <java-name>
		/// info
		/// </java-name>
		[Register ("info", "(Ljava/lang/Object;)V", "")]
		public void Info (global::Java.Lang.Object p0)
		{
			if (id_info_Ljava_lang_Object_ == IntPtr.Zero)
				id_info_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "info", "(Ljava/lang/Object;)V");
			JNIEnv.CallVoidMethod (Handle, id_info_Ljava_lang_Object_, new JValue (p0));
		}


		/// <java-name>
		/// info
		/// </java-name>
		/// <summary>
		/// <para>Logs a message with the INFO level including the stack trace of the {@link Throwable} <code>throwable</code> passed as parameter. See the configuration guide for details about message rendering.. </para>
		/// <para>param message the message to log . param throwable the exception to log, including it's stack trace . </para>
		/// </summary>
		/// <java-name>
		/// info
		/// </java-name>
		[Register ("info", "(Ljava/lang/Object;Ljava/lang/Throwable;)V", "")]
		public void Info (global::Java.Lang.Object p0, global::Java.Lang.Throwable p1)
		{
			if (id_info_Ljava_lang_Object_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_info_Ljava_lang_Object_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "info", "(Ljava/lang/Object;Ljava/lang/Throwable;)V");
			JNIEnv.CallVoidMethod (Handle, id_info_Ljava_lang_Object_Ljava_lang_Throwable_, new JValue (p0), new JValue (p1));
		}


		/// <java-name>
		/// log
		/// </java-name>
		/// <summary>
		/// <para>Logs a message using the specified logging level. If the message implements the Component interface, the corresponding XML representation is logged. See the configuration guide for details about message rendering. </para>
		/// </summary>
		/// <java-params>
		/// <para> The Log-Level for this message. </para>
		/// <para> the message to log . </para>
		/// </java-params>
		/// <java-name>
		/// log
		/// </java-name>
		[Register ("log", "(Lcom/google/code/microlog4android/Level;Ljava/lang/Object;)V", "")]
		public void Log (global::Com.Google.Code.Microlog4android.Level p0, global::Java.Lang.Object p1)
		{
			if (id_log_Lcom_google_code_microlog4android_Level_Ljava_lang_Object_ == IntPtr.Zero)
				id_log_Lcom_google_code_microlog4android_Level_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "log", "(Lcom/google/code/microlog4android/Level;Ljava/lang/Object;)V");
			// The level is given explicitly here, unlike the fixed-level methods such as Debug or
			// Error.
			JNIEnv.CallVoidMethod (Handle, id_log_Lcom_google_code_microlog4android_Level_Ljava_lang_Object_, new JValue (p0), new JValue (p1));
		}


		/// <java-name>
		/// log
		/// </java-name>
		/// <summary>
		/// <para>Logs a message using the specified logging level including the stack trace of the {@link Throwable} <code>throwable</code> passed as parameter. See the configuration guide for details about message rendering. </para>
		/// </summary>
		/// <java-params>
		/// <para> The Log-Level for this message. </para>
		/// <para> the message to log . </para>
		/// <para> the exception to log, including it's stack trace . </para>
		/// </java-params>
		/// <java-name>
		/// log
		/// </java-name>
		[Register ("log", "(Lcom/google/code/microlog4android/Level;Ljava/lang/Object;Ljava/lang/Throwable;)V", "")]
		public void Log (global::Com.Google.Code.Microlog4android.Level p0, global::Java.Lang.Object p1, global::Java.Lang.Throwable p2)
		{
			if (id_log_Lcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_log_Lcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "log", "(Lcom/google/code/microlog4android/Level;Ljava/lang/Object;Ljava/lang/Throwable;)V");
			// This is the most general form: level, message and throwable are passed to the Java
			// method in that order.
			JNIEnv.CallVoidMethod (Handle, id_log_Lcom_google_code_microlog4android_Level_Ljava_lang_Object_Ljava_lang_Throwable_, new JValue (p0), new JValue (p1), new JValue (p2));
		}


		/// <java-name>
		/// removeAllAppenders
		/// </java-name>
		/// <summary>
		/// <para>Remove all previously added appenders from this logger. This is useful when re-reading configuration information. </para>
		/// </summary>
		/// <java-name>
		/// removeAllAppenders
		/// </java-name>
		[Register ("removeAllAppenders", "()V", "")]
		public void RemoveAllAppenders ()
		{
			if (id_removeAllAppenders == IntPtr.Zero)
				id_removeAllAppenders = JNIEnv.GetMethodID (class_ref, "removeAllAppenders", "()V");
			// This clears every appender. NumberOfAppenders should read zero afterwards until new
			// ones are added.
			JNIEnv.CallVoidMethod (Handle, id_removeAllAppenders);
		}


		/// <java-name>
		/// removeAppender
		/// </java-name>
		/// <summary>
		/// <para>Removes an appender from this logger.  </para>
		/// </summary>
		/// <java-params>
		/// <para>The appender, that should be removed. Note: The appender is only removed, if it was added to this logger before. </para>
		/// </java-params>
		/// <java-name>
		/// removeAppender
		/// </java-name>
		[Register ("removeAppender", "(Lcom/google/code/microlog4android/appender/Appender;)V", "")]
		public void RemoveAppender (global::Com.Google.Code.Microlog4android.Appender.IAppender p0)
		{
			if (id_removeAppender_Lcom_google_code_microlog4android_appender_Appender_ == IntPtr.Zero)
				id_removeAppender_Lcom_google_code_microlog4android_appender_Appender_ = JNIEnv.GetMethodID (class_ref, "removeAppender", "(Lcom/google/code/microlog4android/appender/Appender;)V");
			// Only an appender that was added before is removed, so the same Java object reference
			// must be passed.
			JNIEnv.CallVoidMethod (Handle, id_removeAppender_Lcom_google_code_microlog4android_appender_Appender_, new JValue (p0));
		}


		/// <java-name>
		/// resetLogger
		/// </java-name>
		/// <summary>
		/// <para>Reset the logger. Especially, the number of references to this logger and of appenders will be reset.  </para>
		/// </summary>
		/// <java-name>
		/// resetLogger
		/// </java-name>
		[Register ("resetLogger", "()V", "")]
		public void ResetLogger ()
		{
			if (id_resetLogger == IntPtr.Zero)
				id_resetLogger = JNIEnv.GetMethodID (class_ref, "resetLogger", "()V");
			// Per the Java description, this resets the reference count and the appenders.
			// Appenders are removed as well.
			JNIEnv.CallVoidMethod (Handle, id_resetLogger);
		}


		/// <java-name>
		/// setCommonRepository
		/// </java-name>
		/// <summary>
		/// <para>Set the reference to the Common Repository.  </para>
		/// </summary>
		/// <java-params>
		/// <para>the  reference to the Common Repository.</para>
		/// </java-params>
		/// <java-name>
		/// setCommonRepository
		/// </java-name>
		[Register ("setCommonRepository", "(Lcom/google/code/microlog4android/repository/CommonLoggerRepository;)V", "")]
		public void SetCommonRepository (global::Com.Google.Code.Microlog4android.Repository.ICommonLoggerRepository p0)
		{
			if (id_setCommonRepository_Lcom_google_code_microlog4android_repository_CommonLoggerRepository_ == IntPtr.Zero)
				id_setCommonRepository_Lcom_google_code_microlog4android_repository_CommonLoggerRepository_ = JNIEnv.GetMethodID (class_ref, "setCommonRepository", "(Lcom/google/code/microlog4android/repository/CommonLoggerRepository;)V");
			// The repository replaces the one given at construction, if any. The reference is
			// passed without a temporary copy.
			JNIEnv.CallVoidMethod (Handle, id_setCommonRepository_Lcom_google_code_microlog4android_repository_CommonLoggerRepository_, new JValue (p0));
		}


		/// <java-name>
		/// trace
		/// </java-name>
		/// <summary>
		/// <para>Logs a message with the TRACE level. If the message implements the Component interface, the corresponding XML representation is logged. See the configuration guide for details about message rendering.. </para>
		/// <para>param message the message to log . </para>
		/// </summary>
		/// <java-name>
		/// trace
		/// </java-name>
		[Register ("trace", "(Ljava/lang/Object;)V", "")]
		public void Trace (global::Java.Lang.Object p0)
		{
			if (id_trace_Ljava_lang_Object_ == IntPtr.Zero)
				id_trace_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "trace", "(Ljava/lang/Object;)V");
			// Whether this message appears depends on the level, as IsTraceEnabled reports.
			JNIEnv.CallVoidMethod (Handle, id_trace_Ljava_lang_Object_, new JValue (p0));
		}


		/// <java-name>
		/// trace
		/// </java-name>
		/// <summary>
		/// <para>Logs a message with the TRACE level including the stack trace of the {@link Throwable} <code>throwable</code> passed as parameter. See the configuration guide for details about message rendering.. </para>
		/// <para>param message the message to log . param throwable the exception to log, including it's stack trace . </para>
		/// </summary>
		/// <java-name>
		/// trace
		/// </java-name>
		[Register ("trace", "(Ljava/lang/Object;Ljava/lang/Throwable;)V", "")]
		public void Trace (global::Java.Lang.Object p0, global::Java.Lang.Throwable p1)
		{
			if (id_trace_Ljava_lang_Object_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_trace_Ljava_lang_Object_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "trace", "(Ljava/lang/Object;Ljava/lang/Throwable;)V");
			JNIEnv.CallVoidMethod (Handle, id_trace_Ljava_lang_Object_Ljava_lang_Throwable_, new JValue (p0), new JValue (p1));
		}


		/// <java-name>
		/// warn
		/// </java-name>
		/// <summary>
		/// <para>Logs a message with the WARN level. If the message implements the Component interface, the corresponding XML representation is logged. See the configuration guide for details about message rendering.. </para>
		/// <para>param message the message to log . </para>
		/// </summary>
		/// <java-name>
		/// warn
		/// </java-name>
		[Register ("warn", "(Ljava/lang/Object;)V", "")]
		public void Warn (global::Java.Lang.Object p0)
		{
			if (id_warn_Ljava_lang_Object_ == IntPtr.Zero)
				id_warn_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "warn", "(Ljava/lang/Object;)V");
			// Like the other level methods, this caches its own method ID on first use.
			JNIEnv.CallVoidMethod (Handle, id_warn_Ljava_lang_Object_, new JValue (p0));
		}


		/// <java-name>
		/// warn
		/// </java-name>
		/// <summary>
		/// <para>Logs a message with the WARN level including the stack trace of the {@link Throwable} <code>throwable</code> passed as parameter. See the configuration guide for details about message rendering.. </para>
		/// <para>param message the message to log . param throwable the exception to log, including it's stack trace . </para>
		/// </summary>
		/// <java-name>
		/// warn
		/// </java-name>
		[Register ("warn", "(Ljava/lang/Object;Ljava/lang/Throwable;)V", "")]
		public void Warn (global::Java.Lang.Object p0, global::Java.Lang.Throwable p1)
		{
			if (id_warn_Ljava_lang_Object_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_warn_Ljava_lang_Object_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "warn", "(Ljava/lang/Object;Ljava/lang/Throwable;)V");
			// The two-argument form uses a separate method ID from the one-argument Warn, because
			// JNI tells overloads apart by signature.
			JNIEnv.CallVoidMethod (Handle, id_warn_Ljava_lang_Object_Ljava_lang_Throwable_, new JValue (p0), new JValue (p1));
		}

	}
}
