/*
 * Exposes the Java enum org.acra.ReportField to managed code through JNI. It provides one static
 * property per enum constant, plus wrappers for containsKeyValuePairs, valueOf and values. Every
 * member reaches the Java class through class_ref, which finds the class once and keeps its handle
 * in java_class_handle. Each member looks up its field or method ID on first use and keeps it in a
 * static IntPtr, so later calls skip the lookup. Java results arrive as local references that
 * GetObject or GetArray take over and release, and handles the code creates itself are deleted
 * after use.
 */
using System;
using Android.Runtime;

namespace Org.Acra {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.acra']/class[@name='ReportField']"
	[global::Android.Runtime.Register ("org/acra/ReportField", DoNotGenerateAcw = true)]
	public class ReportField : global::Java.Lang.Enum {
		/// <summary>
		/// Global handle to the Java class, filled by FindClass through the ref parameter on the
		/// first class_ref read and reused afterwards; it stays zero until then.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every static property and method below resolves its IDs against this class handle, so
		/// this lookup runs before any of them can reach Java.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/acra/ReportField", ref java_class_handle);
			}
		}

		/// <summary>
		/// Read by the Java.Lang.Object base and by ContainsKeyValuePairs as the Java class whose
		/// own implementation a nonvirtual call should run.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in ContainsKeyValuePairs: equality means the instance is a plain
		/// ReportField rather than a managed subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ReportField); }
		}

		/// <summary>
		/// Wraps an existing Java object; GetObject uses this when it needs a managed peer for a
		/// handle, and transfer says whether the wrapper takes over the reference.
		/// </summary>
		protected ReportField (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='ANDROID_VERSION']"
		[Register ("ANDROID_VERSION")]
		public static global::Org.Acra.ReportField AndroidVersion {
			// The getter looks up the field ID only while the cached value is still IntPtr.Zero,
			// so the string lookup happens once per field for the life of the process.
			get {
				if (ANDROID_VERSION_jfieldId == IntPtr.Zero)
					ANDROID_VERSION_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ANDROID_VERSION", "Lorg/acra/ReportField;");
				// The JNI signature Lorg/acra/ReportField; means the static field holds an
				// instance of this same enum type; the read yields a local reference.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ANDROID_VERSION_jfieldId);
				// TransferLocalRef hands the local reference to GetObject, which releases it, so
				// repeated reads leave no handles behind.
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			// The setter shares the cached field ID with the getter, so whichever accessor runs
			// first performs the lookup.
			set {
				if (ANDROID_VERSION_jfieldId == IntPtr.Zero)
					ANDROID_VERSION_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ANDROID_VERSION", "Lorg/acra/ReportField;");
				// Turns the managed wrapper into a fresh local JNI handle that the write can pass
				// to Java.
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, ANDROID_VERSION_jfieldId, local_value);
				// The Java field keeps its own reference after the write, so the temporary local
				// handle is deleted here; without this each set would add an entry to the local
				// reference table.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID for ANDROID_VERSION shared by both accessors of AndroidVersion; zero means not
		/// yet looked up.
		/// </summary>
		static IntPtr ANDROID_VERSION_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='APPLICATION_LOG']"
		[Register ("APPLICATION_LOG")]
		public static global::Org.Acra.ReportField ApplicationLog {
			// Same lazy pattern as AndroidVersion, keyed on APPLICATION_LOG; the field itself is
			// read from Java on every call, only the ID is cached.
			get {
				if (APPLICATION_LOG_jfieldId == IntPtr.Zero)
					APPLICATION_LOG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "APPLICATION_LOG", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, APPLICATION_LOG_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (APPLICATION_LOG_jfieldId == IntPtr.Zero)
					APPLICATION_LOG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "APPLICATION_LOG", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, APPLICATION_LOG_jfieldId, local_value);
				// Releases the local handle made for the APPLICATION_LOG write.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Cached ID for APPLICATION_LOG; stays zero until ApplicationLog is first read or written.
		/// </summary>
		static IntPtr APPLICATION_LOG_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='APP_VERSION_CODE']"
		[Register ("APP_VERSION_CODE")]
		public static global::Org.Acra.ReportField AppVersionCode {
			// The name string must match the Java constant APP_VERSION_CODE exactly, or the ID
			// lookup fails on first use.
			get {
				if (APP_VERSION_CODE_jfieldId == IntPtr.Zero)
					APP_VERSION_CODE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "APP_VERSION_CODE", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, APP_VERSION_CODE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (APP_VERSION_CODE_jfieldId == IntPtr.Zero)
					APP_VERSION_CODE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "APP_VERSION_CODE", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, APP_VERSION_CODE_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ID for APP_VERSION_CODE, written once the first accessor call resolves it.
		/// </summary>
		static IntPtr APP_VERSION_CODE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='APP_VERSION_NAME']"
		[Register ("APP_VERSION_NAME")]
		public static global::Org.Acra.ReportField AppVersionName {
			// Reads APP_VERSION_NAME through the cached ID and wraps the result as a ReportField.
			get {
				if (APP_VERSION_NAME_jfieldId == IntPtr.Zero)
					APP_VERSION_NAME_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "APP_VERSION_NAME", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, APP_VERSION_NAME_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (APP_VERSION_NAME_jfieldId == IntPtr.Zero)
					APP_VERSION_NAME_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "APP_VERSION_NAME", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, APP_VERSION_NAME_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ID cache for APP_VERSION_NAME.
		/// </summary>
		static IntPtr APP_VERSION_NAME_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='AVAILABLE_MEM_SIZE']"
		[Register ("AVAILABLE_MEM_SIZE")]
		public static global::Org.Acra.ReportField AvailableMemSize {
			// If the AVAILABLE_MEM_SIZE lookup throws, the assignment never happens and the ID
			// stays zero, so the next call tries again.
			get {
				if (AVAILABLE_MEM_SIZE_jfieldId == IntPtr.Zero)
					AVAILABLE_MEM_SIZE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "AVAILABLE_MEM_SIZE", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, AVAILABLE_MEM_SIZE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (AVAILABLE_MEM_SIZE_jfieldId == IntPtr.Zero)
					AVAILABLE_MEM_SIZE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "AVAILABLE_MEM_SIZE", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, AVAILABLE_MEM_SIZE_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ID for AVAILABLE_MEM_SIZE.
		/// </summary>
		static IntPtr AVAILABLE_MEM_SIZE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='BRAND']"
		[Register ("BRAND")]
		public static global::Org.Acra.ReportField Brand {
			// Reading class_ref inside this getter also resolves the class handle if no earlier
			// member has done so.
			get {
				if (BRAND_jfieldId == IntPtr.Zero)
					BRAND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BRAND", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BRAND_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (BRAND_jfieldId == IntPtr.Zero)
					BRAND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BRAND", "Lorg/acra/ReportField;");
				// Local handle for the value being stored into BRAND; freed two statements below.
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, BRAND_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Cached BRAND field ID.
		/// </summary>
		static IntPtr BRAND_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='BUILD']"
		[Register ("BUILD")]
		public static global::Org.Acra.ReportField Build {
			// The lookup string here and the Register attribute above both name the Java field
			// BUILD and must stay in step.
			get {
				if (BUILD_jfieldId == IntPtr.Zero)
					BUILD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BUILD", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BUILD_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (BUILD_jfieldId == IntPtr.Zero)
					BUILD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BUILD", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, BUILD_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ID for BUILD, kept for the life of the process once found.
		/// </summary>
		static IntPtr BUILD_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='CRASH_CONFIGURATION']"
		[Register ("CRASH_CONFIGURATION")]
		public static global::Org.Acra.ReportField CrashConfiguration {
			// GetStaticObjectField takes class_ref rather than an instance because
			// CRASH_CONFIGURATION is a static field.
			get {
				if (CRASH_CONFIGURATION_jfieldId == IntPtr.Zero)
					CRASH_CONFIGURATION_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CRASH_CONFIGURATION", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CRASH_CONFIGURATION_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (CRASH_CONFIGURATION_jfieldId == IntPtr.Zero)
					CRASH_CONFIGURATION_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CRASH_CONFIGURATION", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, CRASH_CONFIGURATION_jfieldId, local_value);
				// Frees the handle made for the CRASH_CONFIGURATION write.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// CRASH_CONFIGURATION field ID.
		/// </summary>
		static IntPtr CRASH_CONFIGURATION_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='CUSTOM_DATA']"
		[Register ("CUSTOM_DATA")]
		public static global::Org.Acra.ReportField CustomData {
			// Returns whatever object the Java static field CUSTOM_DATA holds at the moment of the
			// read, including one stored by the setter.
			get {
				if (CUSTOM_DATA_jfieldId == IntPtr.Zero)
					CUSTOM_DATA_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CUSTOM_DATA", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CUSTOM_DATA_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (CUSTOM_DATA_jfieldId == IntPtr.Zero)
					CUSTOM_DATA_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CUSTOM_DATA", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, CUSTOM_DATA_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ID cache for CUSTOM_DATA.
		/// </summary>
		static IntPtr CUSTOM_DATA_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='DEVICE_FEATURES']"
		[Register ("DEVICE_FEATURES")]
		public static global::Org.Acra.ReportField DeviceFeatures {
			// Reads DEVICE_FEATURES; the getter holds no lock, so concurrent first reads may each
			// perform the lookup before one stores the ID.
			get {
				if (DEVICE_FEATURES_jfieldId == IntPtr.Zero)
					DEVICE_FEATURES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEVICE_FEATURES", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DEVICE_FEATURES_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DEVICE_FEATURES_jfieldId == IntPtr.Zero)
					DEVICE_FEATURES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEVICE_FEATURES", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DEVICE_FEATURES_jfieldId, local_value);
				// Deletes the local handle once DEVICE_FEATURES holds the value.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// DEVICE_FEATURES field ID.
		/// </summary>
		static IntPtr DEVICE_FEATURES_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='DEVICE_ID']"
		[Register ("DEVICE_ID")]
		public static global::Org.Acra.ReportField DeviceId {
			// Reads DEVICE_ID and wraps it; the result is typed as ReportField because the JNI
			// signature names this class.
			get {
				if (DEVICE_ID_jfieldId == IntPtr.Zero)
					DEVICE_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEVICE_ID", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DEVICE_ID_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DEVICE_ID_jfieldId == IntPtr.Zero)
					DEVICE_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEVICE_ID", "Lorg/acra/ReportField;");
				// Local handle for the DEVICE_ID write; released right after SetStaticField.
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DEVICE_ID_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Cached ID for DEVICE_ID.
		/// </summary>
		static IntPtr DEVICE_ID_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='DISPLAY']"
		[Register ("DISPLAY")]
		public static global::Org.Acra.ReportField Display {
			// Reads the DISPLAY constant through its own cached ID; no two properties share an ID
			// field.
			get {
				if (DISPLAY_jfieldId == IntPtr.Zero)
					DISPLAY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DISPLAY", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DISPLAY_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DISPLAY_jfieldId == IntPtr.Zero)
					DISPLAY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DISPLAY", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DISPLAY_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ID for DISPLAY.
		/// </summary>
		static IntPtr DISPLAY_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='DROPBOX']"
		[Register ("DROPBOX")]
		public static global::Org.Acra.ReportField Dropbox {
			// Reads DROPBOX; the Register attribute maps this property back to that Java field
			// name.
			get {
				if (DROPBOX_jfieldId == IntPtr.Zero)
					DROPBOX_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DROPBOX", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DROPBOX_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DROPBOX_jfieldId == IntPtr.Zero)
					DROPBOX_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DROPBOX", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DROPBOX_jfieldId, local_value);
				// Frees the handle created for the DROPBOX write.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// DROPBOX field ID.
		/// </summary>
		static IntPtr DROPBOX_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='DUMPSYS_MEMINFO']"
		[Register ("DUMPSYS_MEMINFO")]
		public static global::Org.Acra.ReportField DumpsysMeminfo {
			// Reads DUMPSYS_MEMINFO using the shared class_ref handle and its own cached ID.
			get {
				if (DUMPSYS_MEMINFO_jfieldId == IntPtr.Zero)
					DUMPSYS_MEMINFO_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DUMPSYS_MEMINFO", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DUMPSYS_MEMINFO_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DUMPSYS_MEMINFO_jfieldId == IntPtr.Zero)
					DUMPSYS_MEMINFO_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DUMPSYS_MEMINFO", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DUMPSYS_MEMINFO_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ID cache for DUMPSYS_MEMINFO.
		/// </summary>
		static IntPtr DUMPSYS_MEMINFO_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='ENVIRONMENT']"
		[Register ("ENVIRONMENT")]
		public static global::Org.Acra.ReportField Environment {
			// Inside this class the name Environment refers to this property, so
			// System.Environment has to be written with its namespace in any code added here.
			get {
				if (ENVIRONMENT_jfieldId == IntPtr.Zero)
					ENVIRONMENT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ENVIRONMENT", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ENVIRONMENT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (ENVIRONMENT_jfieldId == IntPtr.Zero)
					ENVIRONMENT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ENVIRONMENT", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, ENVIRONMENT_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ENVIRONMENT field ID.
		/// </summary>
		static IntPtr ENVIRONMENT_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='EVENTSLOG']"
		[Register ("EVENTSLOG")]
		public static global::Org.Acra.ReportField Eventslog {
			// Reads EVENTSLOG; the managed name keeps the Java constant's single-word spelling.
			get {
				if (EVENTSLOG_jfieldId == IntPtr.Zero)
					EVENTSLOG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EVENTSLOG", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, EVENTSLOG_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (EVENTSLOG_jfieldId == IntPtr.Zero)
					EVENTSLOG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EVENTSLOG", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, EVENTSLOG_jfieldId, local_value);
				// Releases the local handle used for the EVENTSLOG write.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Cached ID for EVENTSLOG.
		/// </summary>
		static IntPtr EVENTSLOG_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='FILE_PATH']"
		[Register ("FILE_PATH")]
		public static global::Org.Acra.ReportField FilePath {
			// Reads FILE_PATH through the cached ID, looking it up only on the first access.
			get {
				if (FILE_PATH_jfieldId == IntPtr.Zero)
					FILE_PATH_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FILE_PATH", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FILE_PATH_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (FILE_PATH_jfieldId == IntPtr.Zero)
					FILE_PATH_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FILE_PATH", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, FILE_PATH_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ID for FILE_PATH.
		/// </summary>
		static IntPtr FILE_PATH_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='INITIAL_CONFIGURATION']"
		[Register ("INITIAL_CONFIGURATION")]
		public static global::Org.Acra.ReportField InitialConfiguration {
			// Reads INITIAL_CONFIGURATION, the counterpart constant to CrashConfiguration in the
			// same enum.
			get {
				if (INITIAL_CONFIGURATION_jfieldId == IntPtr.Zero)
					INITIAL_CONFIGURATION_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INITIAL_CONFIGURATION", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, INITIAL_CONFIGURATION_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (INITIAL_CONFIGURATION_jfieldId == IntPtr.Zero)
					INITIAL_CONFIGURATION_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INITIAL_CONFIGURATION", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, INITIAL_CONFIGURATION_jfieldId, local_value);
				// Frees the handle made for the INITIAL_CONFIGURATION write.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// INITIAL_CONFIGURATION field ID.
		/// </summary>
		static IntPtr INITIAL_CONFIGURATION_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='INSTALLATION_ID']"
		[Register ("INSTALLATION_ID")]
		public static global::Org.Acra.ReportField InstallationId {
			// Reads INSTALLATION_ID and wraps it as a ReportField.
			get {
				if (INSTALLATION_ID_jfieldId == IntPtr.Zero)
					INSTALLATION_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INSTALLATION_ID", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, INSTALLATION_ID_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (INSTALLATION_ID_jfieldId == IntPtr.Zero)
					INSTALLATION_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INSTALLATION_ID", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, INSTALLATION_ID_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ID cache for INSTALLATION_ID.
		/// </summary>
		static IntPtr INSTALLATION_ID_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='IS_SILENT']"
		[Register ("IS_SILENT")]
		public static global::Org.Acra.ReportField IsSilent {
			// Returns the IS_SILENT enum constant, a ReportField and not a boolean, despite the Is
			// prefix.
			get {
				if (IS_SILENT_jfieldId == IntPtr.Zero)
					IS_SILENT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "IS_SILENT", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, IS_SILENT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (IS_SILENT_jfieldId == IntPtr.Zero)
					IS_SILENT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "IS_SILENT", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, IS_SILENT_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// IS_SILENT field ID.
		/// </summary>
		static IntPtr IS_SILENT_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='LOGCAT']"
		[Register ("LOGCAT")]
		public static global::Org.Acra.ReportField Logcat {
			// Reads LOGCAT; ValueOf("LOGCAT") reaches the same Java constant by name instead of by
			// field.
			get {
				if (LOGCAT_jfieldId == IntPtr.Zero)
					LOGCAT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LOGCAT", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, LOGCAT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (LOGCAT_jfieldId == IntPtr.Zero)
					LOGCAT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LOGCAT", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, LOGCAT_jfieldId, local_value);
				// Deletes the local handle once LOGCAT holds the value.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Cached ID for LOGCAT.
		/// </summary>
		static IntPtr LOGCAT_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='MEDIA_CODEC_LIST']"
		[Register ("MEDIA_CODEC_LIST")]
		public static global::Org.Acra.ReportField MediaCodecList {
			// Reads MEDIA_CODEC_LIST through its lazily found field ID.
			get {
				if (MEDIA_CODEC_LIST_jfieldId == IntPtr.Zero)
					MEDIA_CODEC_LIST_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MEDIA_CODEC_LIST", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MEDIA_CODEC_LIST_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (MEDIA_CODEC_LIST_jfieldId == IntPtr.Zero)
					MEDIA_CODEC_LIST_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MEDIA_CODEC_LIST", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, MEDIA_CODEC_LIST_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ID for MEDIA_CODEC_LIST.
		/// </summary>
		static IntPtr MEDIA_CODEC_LIST_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='PACKAGE_NAME']"
		[Register ("PACKAGE_NAME")]
		public static global::Org.Acra.ReportField PackageName {
			// Reads PACKAGE_NAME; the result is an enum constant, not the package name text.
			get {
				if (PACKAGE_NAME_jfieldId == IntPtr.Zero)
					PACKAGE_NAME_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PACKAGE_NAME", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PACKAGE_NAME_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PACKAGE_NAME_jfieldId == IntPtr.Zero)
					PACKAGE_NAME_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PACKAGE_NAME", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PACKAGE_NAME_jfieldId, local_value);
				// Releases the handle from the PACKAGE_NAME write.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// PACKAGE_NAME field ID.
		/// </summary>
		static IntPtr PACKAGE_NAME_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='PHONE_MODEL']"
		[Register ("PHONE_MODEL")]
		public static global::Org.Acra.ReportField PhoneModel {
			// Reads PHONE_MODEL and wraps the local reference, which GetObject then frees.
			get {
				if (PHONE_MODEL_jfieldId == IntPtr.Zero)
					PHONE_MODEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PHONE_MODEL", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PHONE_MODEL_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PHONE_MODEL_jfieldId == IntPtr.Zero)
					PHONE_MODEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PHONE_MODEL", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PHONE_MODEL_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ID cache for PHONE_MODEL.
		/// </summary>
		static IntPtr PHONE_MODEL_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='PRODUCT']"
		[Register ("PRODUCT")]
		public static global::Org.Acra.ReportField Product {
			// Reads PRODUCT through its cached ID.
			get {
				if (PRODUCT_jfieldId == IntPtr.Zero)
					PRODUCT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRODUCT", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRODUCT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRODUCT_jfieldId == IntPtr.Zero)
					PRODUCT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRODUCT", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PRODUCT_jfieldId, local_value);
				// Frees the handle used for the PRODUCT write.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Cached ID for PRODUCT.
		/// </summary>
		static IntPtr PRODUCT_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='RADIOLOG']"
		[Register ("RADIOLOG")]
		public static global::Org.Acra.ReportField Radiolog {
			// Reads RADIOLOG; as with Eventslog, only the first letter is capitalised in the
			// managed name.
			get {
				if (RADIOLOG_jfieldId == IntPtr.Zero)
					RADIOLOG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RADIOLOG", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RADIOLOG_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (RADIOLOG_jfieldId == IntPtr.Zero)
					RADIOLOG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RADIOLOG", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, RADIOLOG_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ID for RADIOLOG.
		/// </summary>
		static IntPtr RADIOLOG_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='REPORT_ID']"
		[Register ("REPORT_ID")]
		public static global::Org.Acra.ReportField ReportId {
			// Reads REPORT_ID, an enum constant naming that report entry.
			get {
				if (REPORT_ID_jfieldId == IntPtr.Zero)
					REPORT_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "REPORT_ID", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, REPORT_ID_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (REPORT_ID_jfieldId == IntPtr.Zero)
					REPORT_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "REPORT_ID", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, REPORT_ID_jfieldId, local_value);
				// Deletes the local handle after the REPORT_ID write.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// REPORT_ID field ID.
		/// </summary>
		static IntPtr REPORT_ID_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='SETTINGS_GLOBAL']"
		[Register ("SETTINGS_GLOBAL")]
		public static global::Org.Acra.ReportField SettingsGlobal {
			// First of three SETTINGS_ constants; each keeps a separate ID, so resolving one does
			// not resolve the others.
			get {
				if (SETTINGS_GLOBAL_jfieldId == IntPtr.Zero)
					SETTINGS_GLOBAL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SETTINGS_GLOBAL", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SETTINGS_GLOBAL_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (SETTINGS_GLOBAL_jfieldId == IntPtr.Zero)
					SETTINGS_GLOBAL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SETTINGS_GLOBAL", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, SETTINGS_GLOBAL_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ID cache for SETTINGS_GLOBAL.
		/// </summary>
		static IntPtr SETTINGS_GLOBAL_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='SETTINGS_SECURE']"
		[Register ("SETTINGS_SECURE")]
		public static global::Org.Acra.ReportField SettingsSecure {
			// Reads SETTINGS_SECURE with its own lazily set ID.
			get {
				if (SETTINGS_SECURE_jfieldId == IntPtr.Zero)
					SETTINGS_SECURE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SETTINGS_SECURE", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SETTINGS_SECURE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (SETTINGS_SECURE_jfieldId == IntPtr.Zero)
					SETTINGS_SECURE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SETTINGS_SECURE", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, SETTINGS_SECURE_jfieldId, local_value);
				// Releases the handle from the SETTINGS_SECURE write.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// SETTINGS_SECURE field ID.
		/// </summary>
		static IntPtr SETTINGS_SECURE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='SETTINGS_SYSTEM']"
		[Register ("SETTINGS_SYSTEM")]
		public static global::Org.Acra.ReportField SettingsSystem {
			// Reads SETTINGS_SYSTEM, last of the SETTINGS_ group.
			get {
				if (SETTINGS_SYSTEM_jfieldId == IntPtr.Zero)
					SETTINGS_SYSTEM_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SETTINGS_SYSTEM", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SETTINGS_SYSTEM_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (SETTINGS_SYSTEM_jfieldId == IntPtr.Zero)
					SETTINGS_SYSTEM_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SETTINGS_SYSTEM", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, SETTINGS_SYSTEM_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Cached ID for SETTINGS_SYSTEM.
		/// </summary>
		static IntPtr SETTINGS_SYSTEM_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='SHARED_PREFERENCES']"
		[Register ("SHARED_PREFERENCES")]
		public static global::Org.Acra.ReportField SharedPreferences {
			// Reads SHARED_PREFERENCES; the value is a ReportField constant, not a preferences
			// object.
			get {
				if (SHARED_PREFERENCES_jfieldId == IntPtr.Zero)
					SHARED_PREFERENCES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SHARED_PREFERENCES", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SHARED_PREFERENCES_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (SHARED_PREFERENCES_jfieldId == IntPtr.Zero)
					SHARED_PREFERENCES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SHARED_PREFERENCES", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, SHARED_PREFERENCES_jfieldId, local_value);
				// Frees the handle made for the SHARED_PREFERENCES write.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// SHARED_PREFERENCES field ID.
		/// </summary>
		static IntPtr SHARED_PREFERENCES_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='STACK_TRACE']"
		[Register ("STACK_TRACE")]
		public static global::Org.Acra.ReportField StackTrace {
			// Reads STACK_TRACE; inside this class the name StackTrace refers to this property.
			get {
				if (STACK_TRACE_jfieldId == IntPtr.Zero)
					STACK_TRACE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "STACK_TRACE", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, STACK_TRACE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (STACK_TRACE_jfieldId == IntPtr.Zero)
					STACK_TRACE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "STACK_TRACE", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, STACK_TRACE_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ID for STACK_TRACE.
		/// </summary>
		static IntPtr STACK_TRACE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='THREAD_DETAILS']"
		[Register ("THREAD_DETAILS")]
		public static global::Org.Acra.ReportField ThreadDetails {
			// Reads THREAD_DETAILS through the cached ID.
			get {
				if (THREAD_DETAILS_jfieldId == IntPtr.Zero)
					THREAD_DETAILS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THREAD_DETAILS", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THREAD_DETAILS_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (THREAD_DETAILS_jfieldId == IntPtr.Zero)
					THREAD_DETAILS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THREAD_DETAILS", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, THREAD_DETAILS_jfieldId, local_value);
				// Releases the local handle after the THREAD_DETAILS write.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// THREAD_DETAILS field ID.
		/// </summary>
		static IntPtr THREAD_DETAILS_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='TOTAL_MEM_SIZE']"
		[Register ("TOTAL_MEM_SIZE")]
		public static global::Org.Acra.ReportField TotalMemSize {
			// Reads TOTAL_MEM_SIZE, paired in the enum with AVAILABLE_MEM_SIZE.
			get {
				if (TOTAL_MEM_SIZE_jfieldId == IntPtr.Zero)
					TOTAL_MEM_SIZE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TOTAL_MEM_SIZE", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TOTAL_MEM_SIZE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (TOTAL_MEM_SIZE_jfieldId == IntPtr.Zero)
					TOTAL_MEM_SIZE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TOTAL_MEM_SIZE", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, TOTAL_MEM_SIZE_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Cached ID for TOTAL_MEM_SIZE.
		/// </summary>
		static IntPtr TOTAL_MEM_SIZE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='USER_APP_START_DATE']"
		[Register ("USER_APP_START_DATE")]
		public static global::Org.Acra.ReportField UserAppStartDate {
			// Reads USER_APP_START_DATE; the property returns the enum constant, not a date.
			get {
				if (USER_APP_START_DATE_jfieldId == IntPtr.Zero)
					USER_APP_START_DATE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USER_APP_START_DATE", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, USER_APP_START_DATE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (USER_APP_START_DATE_jfieldId == IntPtr.Zero)
					USER_APP_START_DATE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USER_APP_START_DATE", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, USER_APP_START_DATE_jfieldId, local_value);
				// Frees the handle used for the USER_APP_START_DATE write.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// USER_APP_START_DATE field ID.
		/// </summary>
		static IntPtr USER_APP_START_DATE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='USER_COMMENT']"
		[Register ("USER_COMMENT")]
		public static global::Org.Acra.ReportField UserComment {
			// Reads USER_COMMENT through its lazily found ID.
			get {
				if (USER_COMMENT_jfieldId == IntPtr.Zero)
					USER_COMMENT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USER_COMMENT", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, USER_COMMENT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (USER_COMMENT_jfieldId == IntPtr.Zero)
					USER_COMMENT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USER_COMMENT", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, USER_COMMENT_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ID cache for USER_COMMENT.
		/// </summary>
		static IntPtr USER_COMMENT_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='USER_CRASH_DATE']"
		[Register ("USER_CRASH_DATE")]
		public static global::Org.Acra.ReportField UserCrashDate {
			// Reads USER_CRASH_DATE; like UserAppStartDate it yields a ReportField constant.
			get {
				if (USER_CRASH_DATE_jfieldId == IntPtr.Zero)
					USER_CRASH_DATE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USER_CRASH_DATE", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, USER_CRASH_DATE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (USER_CRASH_DATE_jfieldId == IntPtr.Zero)
					USER_CRASH_DATE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USER_CRASH_DATE", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, USER_CRASH_DATE_jfieldId, local_value);
				// Deletes the local handle after the USER_CRASH_DATE write.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// USER_CRASH_DATE field ID.
		/// </summary>
		static IntPtr USER_CRASH_DATE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='USER_EMAIL']"
		[Register ("USER_EMAIL")]
		public static global::Org.Acra.ReportField UserEmail {
			// Reads USER_EMAIL and wraps the returned local reference.
			get {
				if (USER_EMAIL_jfieldId == IntPtr.Zero)
					USER_EMAIL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USER_EMAIL", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, USER_EMAIL_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (USER_EMAIL_jfieldId == IntPtr.Zero)
					USER_EMAIL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USER_EMAIL", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, USER_EMAIL_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Cached ID for USER_EMAIL.
		/// </summary>
		static IntPtr USER_EMAIL_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/field[@name='USER_IP']"
		[Register ("USER_IP")]
		public static global::Org.Acra.ReportField UserIp {
			// Reads USER_IP, the last constant bound here, with the same lazy ID lookup.
			get {
				if (USER_IP_jfieldId == IntPtr.Zero)
					USER_IP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USER_IP", "Lorg/acra/ReportField;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, USER_IP_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (USER_IP_jfieldId == IntPtr.Zero)
					USER_IP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USER_IP", "Lorg/acra/ReportField;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, USER_IP_jfieldId, local_value);
				// Releases the handle from the USER_IP write.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// USER_IP field ID.
		/// </summary>
		static IntPtr USER_IP_jfieldId;

		/// <summary>
		/// Method ID for containsKeyValuePairs with JNI signature ()Z, meaning no arguments and a
		/// boolean result; resolved on the first call.
		/// </summary>
		static IntPtr id_containsKeyValuePairs;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/method[@name='containsKeyValuePairs' and count(parameter)=0]"
		[Register ("containsKeyValuePairs", "()Z", "GetContainsKeyValuePairsHandler")]
		public virtual unsafe bool ContainsKeyValuePairs ()
		{
			// Looked up against class_ref, so the ID names ReportField's own method and serves
			// both the virtual and the nonvirtual call below.
			if (id_containsKeyValuePairs == IntPtr.Zero)
				id_containsKeyValuePairs = JNIEnv.GetMethodID (class_ref, "containsKeyValuePairs", "()Z");
			try {
				// When the object is exactly ReportField, a normal virtual call lets Java choose
				// the implementation; for a managed subclass the nonvirtual call runs
				// ReportField's Java method directly, so an override that calls base does not loop
				// back into itself through Java.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_containsKeyValuePairs);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_containsKeyValuePairs);
			} finally {
			}
		}

		/// <summary>
		/// Holds the delegate built by GetContainsKeyValuePairsHandler, so it is created only once
		/// and stays referenced while native code may call it.
		/// </summary>
		static Delegate cb_containsKeyValuePairs;
		/// <summary>
		/// Entry point Java uses when it calls containsKeyValuePairs on an object backed by a
		/// managed peer.
		/// </summary>
		static bool n_ContainsKeyValuePairs (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the this-reference belongs to the calling JNI frame; the
			// wrapper must not release it.
			global::Org.Acra.ReportField __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (native__this, JniHandleOwnership.DoNotTransfer);
			// Goes through the virtual method so that a managed override, if there is one,
			// supplies the answer.
			return __this.ContainsKeyValuePairs ();
		}

		/// <summary>
		/// Named as the connector in the Register attribute on ContainsKeyValuePairs, which is how
		/// the runtime finds this callback for a managed subclass.
		/// </summary>
		static Delegate GetContainsKeyValuePairsHandler ()
		{
			// Builds the wrapped delegate only on the first request and returns the same instance
			// after that.
			if (cb_containsKeyValuePairs == null)
				cb_containsKeyValuePairs = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_ContainsKeyValuePairs);
			return cb_containsKeyValuePairs;
		}

		/// <summary>
		/// Static method ID for valueOf, which takes a java.lang.String and returns a ReportField.
		/// </summary>
		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lorg/acra/ReportField;", "")]
		public static unsafe global::Org.Acra.ReportField ValueOf (string p0)
		{
			// Resolved against class_ref with GetStaticMethodID because valueOf is static and
			// needs no instance.
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lorg/acra/ReportField;");
			// Creates a Java string local reference for the name; it has to outlive the call and
			// is released in the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Org.Acra.ReportField __ret;
			try {
				// One JValue slot on the stack for the single argument; stack memory needs no
				// cleanup.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// For example, ValueOf("LOGCAT") returns the same Java constant the Logcat
				// property reads; a name matching no constant makes the Java method throw.
				__ret = global::Java.Lang.Object.GetObject<global::Org.Acra.ReportField> (JNIEnv.CallStaticObjectMethod(class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even when the call throws, so the string handle is freed on every path.
				JNIEnv.DeleteLocalRef (native_p0);
			}
			// Returned after the finally block, once the argument handle has been released.
			return __ret;
		}

		/// <summary>
		/// Static method ID for values(), which returns a Java array holding every constant of the
		/// enum.
		/// </summary>
		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ReportField']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lorg/acra/ReportField;", "")]
		public static unsafe global::Org.Acra.ReportField[] Values ()
		{
			// Looked up once, then reused by every later Values call.
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lorg/acra/ReportField;");
			try {
				// GetArray builds a managed ReportField array from the Java array, and
				// TransferLocalRef frees the array reference; entries follow the Java declaration
				// order, and Java's values() returns a new array each call, so changing one result
				// does not affect the next.
				return (global::Org.Acra.ReportField[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Org.Acra.ReportField));
			} finally {
			}
		}

	}
}
