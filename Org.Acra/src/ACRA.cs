/*
 * Wraps the Java class org/acra/ACRA for .NET through JNI. Each static property or method looks up
 * its Java field or method ID on first use and caches it in a static IntPtr. After that it reads,
 * writes or calls through class_ref, so every member relies on class_ref resolving the Java class
 * first. Java references that come back are handed to wrappers with TransferLocalRef. Local
 * references the setters create themselves are deleted right after the store.
 */
using System;
using Android.Runtime;

namespace Org.Acra {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.acra']/class[@name='ACRA']"
	[global::Android.Runtime.Register ("org/acra/ACRA", DoNotGenerateAcw=true)]
	public class ACRA : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/field[@name='DEV_LOGGING']"
		[Register ("DEV_LOGGING")]
		public const  bool DevLogging = false;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/field[@name='LOG_TAG']"
		[Register ("LOG_TAG")]
		public static string LogTag {
			get {
				// The JNI lookup runs only while the cache is still zero. The getter and setter
				// share one ID, so whichever runs first fills it for both.
				if (LOG_TAG_jfieldId == IntPtr.Zero)
					LOG_TAG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LOG_TAG", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, LOG_TAG_jfieldId);
				// TransferLocalRef hands the local reference from GetStaticObjectField to
				// GetString, so no DeleteLocalRef is needed here.
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (LOG_TAG_jfieldId == IntPtr.Zero)
					LOG_TAG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LOG_TAG", "Ljava/lang/String;");

				// NewString makes a local Java string. Once SetStaticField stores it, the static
				// field refers to the string on its own, so the local reference can be deleted
				// right away.
				IntPtr native_value = JNIEnv.NewString (value);
				JNIEnv.SetStaticField (class_ref, LOG_TAG_jfieldId, native_value);
				// Deleting the local reference keeps repeated sets within one native frame from
				// piling up entries in the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
		/// <summary>
		/// Zero until LogTag is first read or written.
		/// </summary>
		static IntPtr LOG_TAG_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/field[@name='PREF_ALWAYS_ACCEPT']"
		[Register ("PREF_ALWAYS_ACCEPT")]
		public const  string PrefAlwaysAccept = "acra.alwaysaccept";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/field[@name='PREF_DISABLE_ACRA']"
		[Register ("PREF_DISABLE_ACRA")]
		public const  string PrefDisableAcra = "acra.disable";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/field[@name='PREF_ENABLE_ACRA']"
		[Register ("PREF_ENABLE_ACRA")]
		public const  string PrefEnableAcra = "acra.enable";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/field[@name='PREF_ENABLE_DEVICE_ID']"
		[Register ("PREF_ENABLE_DEVICE_ID")]
		public const  string PrefEnableDeviceId = "acra.deviceid.enable";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/field[@name='PREF_ENABLE_SYSTEM_LOGS']"
		[Register ("PREF_ENABLE_SYSTEM_LOGS")]
		public const  string PrefEnableSystemLogs = "acra.syslog.enable";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/field[@name='PREF_LAST_VERSION_NR']"
		[Register ("PREF_LAST_VERSION_NR")]
		public const  string PrefLastVersionNr = "acra.lastVersionNr";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/field[@name='PREF_USER_EMAIL_ADDRESS']"
		[Register ("PREF_USER_EMAIL_ADDRESS")]
		public const  string PrefUserEmailAddress = "acra.user.email";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/field[@name='log']"
		[Register ("log")]
		public static Org.Acra.Log.IACRALog Log {
			get {
				if (log_jfieldId == IntPtr.Zero)
					log_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "log", "Lorg/acra/log/ACRALog;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, log_jfieldId);
				// The wrapper takes over the local reference; any ACRALog implementation stored in
				// the Java field comes back typed as IACRALog.
				return Java.Lang.Object.GetObject<Org.Acra.Log.IACRALog> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (log_jfieldId == IntPtr.Zero)
					log_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "log", "Lorg/acra/log/ACRALog;");

				// ToLocalJniHandle creates a fresh local reference to the Java object behind
				// value, which the next steps store and then delete.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, log_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
		/// <summary>
		/// Zero until Log is first read or written.
		/// </summary>
		static IntPtr log_jfieldId;

		internal static IntPtr class_ref {
			get {
				// FindClass fills java_class_handle on the first call and reuses the stored handle
				// on later calls.
				return JNIEnv.FindClass ("org/acra/ACRA", ref java_class_handle);
			}
		}

		/// <summary>
		/// Gives the Java.Lang.Object base the Java class this wrapper is bound to.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get {
				return class_ref;
			}
		}

		/// <summary>
		/// Gives the base the .NET type that goes with ThresholdClass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get {
				return typeof (ACRA);
			}
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating a Java object; transfer says
		/// whether the new wrapper takes over ownership of javaReference.
		/// </summary>
		protected ACRA (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Written by FindClass through class_ref; code should read it only through class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/constructor[@name='ACRA' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public ACRA () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor may already have attached a Java object, and in that case no
			// second one is created.
			if (Handle != IntPtr.Zero)
				return;

			// A .NET subclass needs an instance of its own Java type. CreateInstance builds that
			// through the no-argument constructor, instead of a plain org/acra/ACRA.
			if (GetType () != typeof (ACRA)) {
				SetHandle (
					global::Android.Runtime.JNIEnv.CreateInstance (GetType (), "()V", new JValue [0]),
					JniHandleOwnership.TransferLocalRef);
				return;
			}

			// This path runs only when the exact type is ACRA: it calls the Java no-argument
			// constructor "<init>" with signature "()V".
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					global::Android.Runtime.JNIEnv.NewObject (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached constructor ID, filled on the first direct ACRA construction.
		/// </summary>
		static IntPtr id_ctor;

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/method[@name='getACRASharedPreferences' and count(parameter)=0]"
		public static global::Android.Content.ISharedPreferences ACRASharedPreferences {
			[Register ("getACRASharedPreferences", "()Landroid/content/SharedPreferences;", "GetGetACRASharedPreferencesHandler")]
			get {
				if (id_getACRASharedPreferences == IntPtr.Zero)
					id_getACRASharedPreferences = JNIEnv.GetStaticMethodID (class_ref, "getACRASharedPreferences", "()Landroid/content/SharedPreferences;");
				// Each read calls the Java static method again; the returned preferences object is
				// not cached on the .NET side.
				return Java.Lang.Object.GetObject<global::Android.Content.ISharedPreferences> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getACRASharedPreferences), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_getACRASharedPreferences;

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/method[@name='getConfig' and count(parameter)=0]"
		public static global::Org.Acra.ACRAConfiguration Config {
			[Register ("getConfig", "()Lorg/acra/ACRAConfiguration;", "GetGetConfigHandler")]
			get {
				if (id_getConfig == IntPtr.Zero)
					id_getConfig = JNIEnv.GetStaticMethodID (class_ref, "getConfig", "()Lorg/acra/ACRAConfiguration;");
				// Each read calls getConfig anew, so a configuration set from Java code is seen on
				// the next read.
				return Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getConfig), JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setConfig", "(Lorg/acra/ACRAConfiguration;)V", "GetSetConfig_Lorg_acra_ACRAConfiguration_Handler")]
			set {
				if (id_setConfig_Lorg_acra_ACRAConfiguration_ == IntPtr.Zero)
					id_setConfig_Lorg_acra_ACRAConfiguration_ = JNIEnv.GetStaticMethodID (class_ref, "setConfig", "(Lorg/acra/ACRAConfiguration;)V");
				// The configuration goes in as the single JValue argument. No local reference is
				// created here, so unlike the LogTag setter there is nothing to delete afterwards.
				var __args = new JValue [1];
				__args [0] = new JValue (value);
				global::Android.Runtime.JNIEnv.CallStaticVoidMethod (class_ref, id_setConfig_Lorg_acra_ACRAConfiguration_, __args);
			}
		}

		/// <summary>
		/// Getter and setter map to two separate Java methods, so each keeps its own cached ID.
		/// </summary>
		static IntPtr id_getConfig;
		static IntPtr id_setConfig_Lorg_acra_ACRAConfiguration_;

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/method[@name='getErrorReporter' and count(parameter)=0]"
		public static global::Org.Acra.ErrorReporter ErrorReporter {
			[Register ("getErrorReporter", "()Lorg/acra/ErrorReporter;", "GetGetErrorReporterHandler")]
			get {
				if (id_getErrorReporter == IntPtr.Zero)
					id_getErrorReporter = JNIEnv.GetStaticMethodID (class_ref, "getErrorReporter", "()Lorg/acra/ErrorReporter;");
				return Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getErrorReporter), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_getErrorReporter;

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/method[@name='getNewDefaultConfig' and count(parameter)=1 and parameter[1][@type='android.app.Application']]"
		[Register ("getNewDefaultConfig", "(Landroid/app/Application;)Lorg/acra/ACRAConfiguration;", "")]
		public static global::Org.Acra.ACRAConfiguration GetNewDefaultConfig (global::Android.App.Application p0)
		{
			// The method ID is resolved once with the full signature, which pins the overload that
			// takes one Application.
			if (id_getNewDefaultConfig_Landroid_app_Application_ == IntPtr.Zero)
				id_getNewDefaultConfig_Landroid_app_Application_ = JNIEnv.GetStaticMethodID (class_ref, "getNewDefaultConfig", "(Landroid/app/Application;)Lorg/acra/ACRAConfiguration;");
			global::Org.Acra.ACRAConfiguration __ret;
			var __args = new JValue [1];
			__args [0] = new JValue (p0);
			// The application is passed as the only argument, and the returned configuration is
			// wrapped with ownership of its local reference.
			__ret = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getNewDefaultConfig_Landroid_app_Application_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		static IntPtr id_getNewDefaultConfig_Landroid_app_Application_;

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/method[@name='init' and count(parameter)=1 and parameter[1][@type='android.app.Application']]"
		[Register ("init", "(Landroid/app/Application;)V", "")]
		public static void Init (global::Android.App.Application p0)
		{
			// Same lazy ID pattern as the other static calls. The application goes in as the
			// single argument and nothing is returned.
			if (id_init_Landroid_app_Application_ == IntPtr.Zero)
				id_init_Landroid_app_Application_ = JNIEnv.GetStaticMethodID (class_ref, "init", "(Landroid/app/Application;)V");
			var __args = new JValue [1];
			__args [0] = new JValue (p0);
			global::Android.Runtime.JNIEnv.CallStaticVoidMethod (class_ref, id_init_Landroid_app_Application_, __args);
		}

		static IntPtr id_init_Landroid_app_Application_;

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRA']/method[@name='setLog' and count(parameter)=1 and parameter[1][@type='org.acra.log.ACRALog']]"
		[Register ("setLog", "(Lorg/acra/log/ACRALog;)V", "")]
		public static void SetLog (global::Org.Acra.Log.IACRALog p0)
		{
			// Unlike the Log setter, which writes the Java field directly, this calls the Java
			// setLog method, so any logic inside setLog also runs.
			if (id_setLog_Lorg_acra_log_ACRALog_ == IntPtr.Zero)
				id_setLog_Lorg_acra_log_ACRALog_ = JNIEnv.GetStaticMethodID (class_ref, "setLog", "(Lorg/acra/log/ACRALog;)V");
			var __args = new JValue [1];
			__args [0] = new JValue (p0);
			global::Android.Runtime.JNIEnv.CallStaticVoidMethod (class_ref, id_setLog_Lorg_acra_log_ACRALog_, __args);
		}

		static IntPtr id_setLog_Lorg_acra_log_ACRALog_;
	}
}
