/*
 * Lets managed code read and write a Java class's static configuration fields and call its
 * `configure` overloads and static `getConfigurator` over JNI. Every member finds the Java class
 * through `class_ref` and looks up its JNI field or method ID only once, keeping it in a static
 * field. The `configure` overloads also run the other way: Java calls them through the `n_`
 * callbacks, which resolve the managed wrapper and re-enter the virtual managed method. That is
 * how a managed subclass's override is reached from Java.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Google.Code.Microlog4android.Config
{
	[Register ("com/google/code/microlog4android/config/PropertyConfigurator", DoNotGenerateAcw=true)]
	public class PropertyConfigurator : Java.Lang.Object
	{
		/// <summary>
		/// These constants are C# `const` values, so callers compile the string itself into their
		/// own code rather than reading it from the Java class at run time.
		/// </summary>
		[Register ("APPENDER_PREFIX_KEY")]
		public const string AppenderPrefixKey = "microlog.appender";

		[Register ("FORMATTER_PREFIX_KEY")]
		public const string FormatterPrefixKey = "microlog.formatter";

		[Register ("LOGGER_PREFIX_KEY")]
		public const string LoggerPrefixKey = "microlog.logger";

		[Register ("LOG_LEVEL_PREFIX_KEY")]
		public const string LogLevelPrefixKey = "microlog.level";

		[Register ("MICROLOG_PREFIX")]
		public const string MicrologPrefix = "microlog";

		[Register ("ROOT_LOGGER_KEY")]
		public const string RootLoggerKey = "microlog.rootLogger";

		[Register ("TAG_PREFIX_KEY")]
		public const string TagPrefixKey = "microlog.tag";

		/// <summary>
		/// JNI field IDs for the static Java fields. Each stays `IntPtr.Zero` until its property is
		/// first read or written, and is then looked up once and reused.
		/// </summary>
		static IntPtr APPENDER_ALIASES_jfieldId;
		static IntPtr APPENDER_CLASS_NAMES_jfieldId;
		static IntPtr DEFAULT_PROPERTIES_FILENAME_jfieldId;
		static IntPtr FORMATTER_ALIASES_jfieldId;
		static IntPtr FORMATTER_CLASS_NAMES_jfieldId;

		/// <summary>
		/// Filled in through the `ref` argument of `JNIEnv.FindClass` in `class_ref`, so the class
		/// lookup happens once and is shared by all members.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Each `cb_` delegate is built on first request by its matching `Get...Handler` method.
		/// Each `id_` method ID is looked up on the first managed call of its overload.
		/// </summary>
		static Delegate cb_configure;
		static IntPtr id_configure;
		static Delegate cb_configure_I;
		static IntPtr id_configure_I;
		static Delegate cb_configure_Ljava_lang_String_;
		static IntPtr id_configure_Ljava_lang_String_;
		static IntPtr id_getConfigurator_Landroid_content_Context_;

		/// <summary>
		/// Reads the Java `String[]` static field and converts it to a managed list.
		/// `TransferLocalRef` hands the local reference from `GetStaticObjectField` to the
		/// converter, which releases it.
		/// </summary>
		[Register ("APPENDER_ALIASES")]
		public static IList<string> AppenderAliases {
			get {
				if (APPENDER_ALIASES_jfieldId == IntPtr.Zero)
					APPENDER_ALIASES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "APPENDER_ALIASES", "[Ljava/lang/String;");
				return JavaArray<string>.FromJniHandle (JNIEnv.GetStaticObjectField (class_ref, APPENDER_ALIASES_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (APPENDER_ALIASES_jfieldId == IntPtr.Zero)
					APPENDER_ALIASES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "APPENDER_ALIASES", "[Ljava/lang/String;");
				// The setter builds a local reference to a Java array holding the values and
				// stores it in the static field. It then deletes only its own local reference,
				// since the field keeps the array reachable in Java.
				IntPtr native_value = JavaArray<string>.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, APPENDER_ALIASES_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("APPENDER_CLASS_NAMES")]
		public static IList<string> AppenderClassNames {
			get {
				if (APPENDER_CLASS_NAMES_jfieldId == IntPtr.Zero)
					APPENDER_CLASS_NAMES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "APPENDER_CLASS_NAMES", "[Ljava/lang/String;");
				return JavaArray<string>.FromJniHandle (JNIEnv.GetStaticObjectField (class_ref, APPENDER_CLASS_NAMES_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (APPENDER_CLASS_NAMES_jfieldId == IntPtr.Zero)
					APPENDER_CLASS_NAMES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "APPENDER_CLASS_NAMES", "[Ljava/lang/String;");
				IntPtr native_value = JavaArray<string>.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, APPENDER_CLASS_NAMES_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Unlike the array properties, this one converts a single Java `String` with
		/// `JNIEnv.GetString`, which also takes over the local reference.
		/// </summary>
		[Register ("DEFAULT_PROPERTIES_FILENAME")]
		public static string DefaultPropertiesFilename {
			get {
				if (DEFAULT_PROPERTIES_FILENAME_jfieldId == IntPtr.Zero)
					DEFAULT_PROPERTIES_FILENAME_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULT_PROPERTIES_FILENAME", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.GetStaticObjectField (class_ref, DEFAULT_PROPERTIES_FILENAME_jfieldId);
				return JNIEnv.GetString (native_value, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DEFAULT_PROPERTIES_FILENAME_jfieldId == IntPtr.Zero)
					DEFAULT_PROPERTIES_FILENAME_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULT_PROPERTIES_FILENAME", "Ljava/lang/String;");
				// `NewString` makes a local reference that is needed only until `SetStaticField`
				// returns, so it is deleted right after.
				IntPtr native_value = JNIEnv.NewString (value);
				JNIEnv.SetStaticField (class_ref, DEFAULT_PROPERTIES_FILENAME_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("FORMATTER_ALIASES")]
		public static IList<string> FormatterAliases {
			get {
				if (FORMATTER_ALIASES_jfieldId == IntPtr.Zero)
					FORMATTER_ALIASES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FORMATTER_ALIASES", "[Ljava/lang/String;");
				return JavaArray<string>.FromJniHandle (JNIEnv.GetStaticObjectField (class_ref, FORMATTER_ALIASES_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (FORMATTER_ALIASES_jfieldId == IntPtr.Zero)
					FORMATTER_ALIASES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FORMATTER_ALIASES", "[Ljava/lang/String;");
				IntPtr native_value = JavaArray<string>.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, FORMATTER_ALIASES_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("FORMATTER_CLASS_NAMES")]
		public static IList<string> FormatterClassNames {
			get {
				if (FORMATTER_CLASS_NAMES_jfieldId == IntPtr.Zero)
					FORMATTER_CLASS_NAMES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FORMATTER_CLASS_NAMES", "[Ljava/lang/String;");
				return JavaArray<string>.FromJniHandle (JNIEnv.GetStaticObjectField (class_ref, FORMATTER_CLASS_NAMES_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (FORMATTER_CLASS_NAMES_jfieldId == IntPtr.Zero)
					FORMATTER_CLASS_NAMES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FORMATTER_CLASS_NAMES", "[Ljava/lang/String;");
				IntPtr native_value = JavaArray<string>.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, FORMATTER_CLASS_NAMES_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// `FindClass` is given `java_class_handle` by `ref`, so repeated reads reuse the cached
		/// class instead of looking it up again.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/code/microlog4android/config/PropertyConfigurator", ref java_class_handle);
			}
		}

		/// <summary>
		/// `Configure` compares `GetType()` with `ThresholdType` to choose between a virtual and a
		/// nonvirtual Java call. `ThresholdClass` names the class used for the nonvirtual call.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (PropertyConfigurator); }
		}

		/// <summary>
		/// Wraps an existing Java object. `transfer` tells whether this wrapper takes over the
		/// given reference or must leave it to the caller.
		/// </summary>
		protected PropertyConfigurator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// This method is named in the `Register` attribute of `Configure()`. It returns a delegate
		/// for `n_Configure`, created on the first call and reused afterwards.
		/// </summary>
		static Delegate GetConfigureHandler ()
		{
			if (cb_configure == null)
				cb_configure = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Configure);
			return cb_configure;
		}

		/// <summary>
		/// Entry point when Java calls `configure()`. `DoNotTransfer` is used because the JNI
		/// caller owns `native__this`. The virtual call then runs any managed override.
		/// </summary>
		static void n_Configure (IntPtr jnienv, IntPtr native__this)
		{
			PropertyConfigurator __this = Java.Lang.Object.GetObject<PropertyConfigurator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Configure ();
		}

		[Register ("configure", "()V", "GetConfigureHandler")]
		public virtual void Configure ()
		{
			if (id_configure == IntPtr.Zero)
				id_configure = JNIEnv.GetMethodID (class_ref, "configure", "()V");

			// For an exact `PropertyConfigurator`, a normal virtual call lets Java choose the
			// implementation. For a managed subclass, the nonvirtual call runs this class's Java
			// method directly. A subclass calling `base.Configure()` therefore does not route back
			// through `n_Configure` into its own override and recurse.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_configure);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_configure);
		}

		static Delegate GetConfigure_IHandler ()
		{
			if (cb_configure_I == null)
				cb_configure_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_Configure_I);
			return cb_configure_I;
		}

		static void n_Configure_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			PropertyConfigurator __this = Java.Lang.Object.GetObject<PropertyConfigurator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Configure (p0);
		}

		/// <summary>
		/// Same dispatch as `Configure()`. The `int` is passed to Java as a single `JValue`.
		/// </summary>
		[Register ("configure", "(I)V", "GetConfigure_IHandler")]
		public virtual void Configure (int p0)
		{
			if (id_configure_I == IntPtr.Zero)
				id_configure_I = JNIEnv.GetMethodID (class_ref, "configure", "(I)V");

			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_configure_I, new JValue[] { new JValue (p0) });
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_configure_I, new JValue[] { new JValue (p0) });
		}

		static Delegate GetConfigure_Ljava_lang_String_Handler ()
		{
			if (cb_configure_Ljava_lang_String_ == null)
				cb_configure_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Configure_Ljava_lang_String_);
			return cb_configure_Ljava_lang_String_;
		}

		static void n_Configure_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			PropertyConfigurator __this = Java.Lang.Object.GetObject<PropertyConfigurator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string argument belongs to the JNI caller, so `DoNotTransfer` converts it
			// without releasing it.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Configure (p0);
		}

		[Register ("configure", "(Ljava/lang/String;)V", "GetConfigure_Ljava_lang_String_Handler")]
		public virtual void Configure (string p0)
		{
			if (id_configure_Ljava_lang_String_ == IntPtr.Zero)
				id_configure_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "configure", "(Ljava/lang/String;)V");
			// The local reference to the Java copy of `p0` is needed only for the call and is
			// deleted right after it.
			IntPtr native_p0 = JNIEnv.NewString (p0);

			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_configure_Ljava_lang_String_, new JValue[] { new JValue (native_p0) });
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_configure_Ljava_lang_String_, new JValue[] { new JValue (native_p0) });
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Calls the static Java `getConfigurator` with `p0` as the only argument. The returned
		/// local reference is handed to the managed wrapper through `TransferLocalRef`. The empty
		/// handler name in `Register` reflects that a static method cannot be overridden.
		/// </summary>
		[Register ("getConfigurator", "(Landroid/content/Context;)Lcom/google/code/microlog4android/config/PropertyConfigurator;", "")]
		public static PropertyConfigurator GetConfigurator (Android.Content.Context p0)
		{
			if (id_getConfigurator_Landroid_content_Context_ == IntPtr.Zero)
				id_getConfigurator_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "getConfigurator", "(Landroid/content/Context;)Lcom/google/code/microlog4android/config/PropertyConfigurator;");
			return Java.Lang.Object.GetObject<PropertyConfigurator> (JNIEnv.CallStaticObjectMethod (class_ref, id_getConfigurator_Landroid_content_Context_, new JValue[] { new JValue (p0) }), JniHandleOwnership.TransferLocalRef);
		}
	}
}
