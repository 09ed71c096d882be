/*
 * Exposes the defaults of the Java class org/acra/ACRAConstants to C#. Most are plain C#
 * constants. The two report-field arrays instead read and write the Java class's static fields
 * through JNI on every access. JNI field and method IDs are looked up on first use and then cached
 * in static IntPtr fields. The Java class itself is resolved through class_ref. Construction
 * either wraps an existing Java reference or creates a new Java object through the no-argument
 * constructor.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Org.Acra {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']"
	[global::Android.Runtime.Register ("org/acra/ACRAConstants", DoNotGenerateAcw=true)]
	public sealed class ACRAConstants : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_APPLICATION_LOGFILE']"
		[Register ("DEFAULT_APPLICATION_LOGFILE")]
		public const string DefaultApplicationLogfile = (string) "";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_APPLICATION_LOGFILE_LINES']"
		[Register ("DEFAULT_APPLICATION_LOGFILE_LINES")]
		public const int DefaultApplicationLogfileLines = (int) 100;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_BUFFER_SIZE_IN_BYTES']"
		[Register ("DEFAULT_BUFFER_SIZE_IN_BYTES")]
		public const int DefaultBufferSizeInBytes = (int) 8192;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_CONNECTION_TIMEOUT']"
		[Register ("DEFAULT_CONNECTION_TIMEOUT")]
		public const int DefaultConnectionTimeout = (int) 3000;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_DELETE_OLD_UNSENT_REPORTS_ON_APPLICATION_START']"
		[Register ("DEFAULT_DELETE_OLD_UNSENT_REPORTS_ON_APPLICATION_START")]
		public const bool DefaultDeleteOldUnsentReportsOnApplicationStart = (bool) true;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_DELETE_UNAPPROVED_REPORTS_ON_APPLICATION_START']"
		[Register ("DEFAULT_DELETE_UNAPPROVED_REPORTS_ON_APPLICATION_START")]
		public const bool DefaultDeleteUnapprovedReportsOnApplicationStart = (bool) true;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_DIALOG_ICON']"
		[Register ("DEFAULT_DIALOG_ICON")]
		public const int DefaultDialogIcon = (int) 17301543;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_DISABLE_SSL_CERT_VALIDATION']"
		[Register ("DEFAULT_DISABLE_SSL_CERT_VALIDATION")]
		public const bool DefaultDisableSslCertValidation = (bool) false;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_DROPBOX_COLLECTION_MINUTES']"
		[Register ("DEFAULT_DROPBOX_COLLECTION_MINUTES")]
		public const int DefaultDropboxCollectionMinutes = (int) 5;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_FORCE_CLOSE_DIALOG_AFTER_TOAST']"
		[Register ("DEFAULT_FORCE_CLOSE_DIALOG_AFTER_TOAST")]
		public const bool DefaultForceCloseDialogAfterToast = (bool) false;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_GOOGLE_FORM_URL_FORMAT']"
		[Register ("DEFAULT_GOOGLE_FORM_URL_FORMAT")]
		public const string DefaultGoogleFormUrlFormat = (string) "https://docs.google.com/spreadsheet/formResponse?formkey=%s&ifq";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_INCLUDE_DROPBOX_SYSTEM_TAGS']"
		[Register ("DEFAULT_INCLUDE_DROPBOX_SYSTEM_TAGS")]
		public const bool DefaultIncludeDropboxSystemTags = (bool) false;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_LOGCAT_FILTER_BY_PID']"
		[Register ("DEFAULT_LOGCAT_FILTER_BY_PID")]
		public const bool DefaultLogcatFilterByPid = (bool) false;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_LOGCAT_LINES']"
		[Register ("DEFAULT_LOGCAT_LINES")]
		public const int DefaultLogcatLines = (int) 100;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_MAX_NUMBER_OF_REQUEST_RETRIES']"
		[Register ("DEFAULT_MAX_NUMBER_OF_REQUEST_RETRIES")]
		public const int DefaultMaxNumberOfRequestRetries = (int) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_NOTIFICATION_ICON']"
		[Register ("DEFAULT_NOTIFICATION_ICON")]
		public const int DefaultNotificationIcon = (int) 17301624;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_RES_VALUE']"
		[Register ("DEFAULT_RES_VALUE")]
		public const int DefaultResValue = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_SEND_REPORTS_IN_DEV_MODE']"
		[Register ("DEFAULT_SEND_REPORTS_IN_DEV_MODE")]
		public const bool DefaultSendReportsInDevMode = (bool) true;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_SHARED_PREFERENCES_MODE']"
		[Register ("DEFAULT_SHARED_PREFERENCES_MODE")]
		public const int DefaultSharedPreferencesMode = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_SOCKET_TIMEOUT']"
		[Register ("DEFAULT_SOCKET_TIMEOUT")]
		public const int DefaultSocketTimeout = (int) 5000;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_STRING_VALUE']"
		[Register ("DEFAULT_STRING_VALUE")]
		public const string DefaultStringValue = (string) "";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='EXTRA_FORCE_CANCEL']"
		[Register ("EXTRA_FORCE_CANCEL")]
		protected const string ExtraForceCancel = (string) "FORCE_CANCEL";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='EXTRA_REPORT_FILE_NAME']"
		[Register ("EXTRA_REPORT_FILE_NAME")]
		protected const string ExtraReportFileName = (string) "REPORT_FILE_NAME";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='NULL_VALUE']"
		[Register ("NULL_VALUE")]
		public const string NullValue = (string) "ACRA-NULL-STRING";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='REPORTFILE_EXTENSION']"
		[Register ("REPORTFILE_EXTENSION")]
		public const string ReportfileExtension = (string) ".stacktrace";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_MAIL_REPORT_FIELDS']"
		[Register ("DEFAULT_MAIL_REPORT_FIELDS")]
		public static global::System.Collections.Generic.IList<global::Org.Acra.ReportField> DefaultMailReportFields {
			// Each read returns a new managed list converted from the Java array held in the
			// static field at that moment, so changes made on the Java side show up on the next
			// read.
			get {
				// A zero ID means the field has not been looked up yet. The signature
				// "[Lorg/acra/ReportField;" asks for an array of org.acra.ReportField, and it must
				// match the Java declaration or the lookup fails.
				if (DEFAULT_MAIL_REPORT_FIELDS_jfieldId == IntPtr.Zero)
					DEFAULT_MAIL_REPORT_FIELDS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULT_MAIL_REPORT_FIELDS", "[Lorg/acra/ReportField;");
				// GetStaticObjectField yields a local reference, and TransferLocalRef hands it to
				// the conversion, which takes ownership. That is why no DeleteLocalRef follows,
				// unlike in the setter.
				return global::Android.Runtime.JavaArray<global::Org.Acra.ReportField>.FromJniHandle (JNIEnv.GetStaticObjectField (class_ref, DEFAULT_MAIL_REPORT_FIELDS_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			// Assigning replaces the Java static field with a new Java array built from the given
			// list, so every Java code path reading DEFAULT_MAIL_REPORT_FIELDS sees the new value.
			set {
				// Uses the same lazy lookup as the getter, so whichever accessor runs first fills
				// the shared cached ID.
				if (DEFAULT_MAIL_REPORT_FIELDS_jfieldId == IntPtr.Zero)
					DEFAULT_MAIL_REPORT_FIELDS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULT_MAIL_REPORT_FIELDS", "[Lorg/acra/ReportField;");
				// Builds a Java array from the managed list and returns a local reference that
				// this setter owns.
				IntPtr native_value = global::Android.Runtime.JavaArray<global::Org.Acra.ReportField>.ToLocalJniHandle (value);
				// The Java field keeps its own reference to the array, so releasing the local
				// reference afterwards does not affect the stored value.
				JNIEnv.SetStaticField (class_ref, DEFAULT_MAIL_REPORT_FIELDS_jfieldId, native_value);
				// Frees the local reference, which would otherwise hold a slot in the JNI local
				// reference table until control returns to Java.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/field[@name='DEFAULT_REPORT_FIELDS']"
		[Register ("DEFAULT_REPORT_FIELDS")]
		public static global::System.Collections.Generic.IList<global::Org.Acra.ReportField> DefaultReportFields {
			// Works like DefaultMailReportFields, but against the DEFAULT_REPORT_FIELDS static
			// field.
			get {
				// Zero means not yet resolved. The ID is then cached for every later get or set.
				if (DEFAULT_REPORT_FIELDS_jfieldId == IntPtr.Zero)
					DEFAULT_REPORT_FIELDS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULT_REPORT_FIELDS", "[Lorg/acra/ReportField;");
				// The local reference from GetStaticObjectField is passed with TransferLocalRef,
				// so the conversion owns and releases it.
				return global::Android.Runtime.JavaArray<global::Org.Acra.ReportField>.FromJniHandle (JNIEnv.GetStaticObjectField (class_ref, DEFAULT_REPORT_FIELDS_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			// Stores a new Java array built from the given list into DEFAULT_REPORT_FIELDS.
			set {
				// Shares the cached ID with the getter, and fills it on first use here if the
				// getter has not run yet.
				if (DEFAULT_REPORT_FIELDS_jfieldId == IntPtr.Zero)
					DEFAULT_REPORT_FIELDS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULT_REPORT_FIELDS", "[Lorg/acra/ReportField;");
				// Converts the list into a Java array and gets back a local reference.
				IntPtr native_value = global::Android.Runtime.JavaArray<global::Org.Acra.ReportField>.ToLocalJniHandle (value);
				// The static field now holds the array independently of the local reference.
				JNIEnv.SetStaticField (class_ref, DEFAULT_REPORT_FIELDS_jfieldId, native_value);
				// Releases the local reference once the field holds the array.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
		/// <summary>
		/// Cached JNI field ID for DEFAULT_MAIL_REPORT_FIELDS; IntPtr.Zero until the first access.
		/// </summary>
		static IntPtr DEFAULT_MAIL_REPORT_FIELDS_jfieldId;

		/// <summary>
		/// Cached JNI field ID for DEFAULT_REPORT_FIELDS; IntPtr.Zero until the first access.
		/// </summary>
		static IntPtr DEFAULT_REPORT_FIELDS_jfieldId;

		/// <summary>
		/// Holds the resolved Java class handle. It hides the member of the same name in
		/// Java.Lang.Object, so this class keeps its own cache.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// Passes java_class_handle by ref so FindClass can store the resolved class there. Every
		/// field lookup, method lookup and object creation in this file goes through this property.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/acra/ACRAConstants", ref java_class_handle);
			}
		}

		/// <summary>
		/// Gives the Java.Lang.Object base this class's Java class handle instead of the base
		/// class's.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Gives the base the managed type paired with ThresholdClass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ACRAConstants); }
		}


		/// <summary>
		/// Wraps an existing Java object. The transfer argument decides whether the wrapper takes
		/// ownership of javaReference.
		/// </summary>
		internal ACRAConstants (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		/// <summary>
		/// Cached method ID of the Java no-argument constructor, "()V"; zero until the first object
		/// is created.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.acra']/class[@name='ACRAConstants']/constructor[@name='ACRAConstants' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public ACRAConstants () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already attached, construction stops here, so the managed object is
			// never bound to a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			if (GetType () != typeof (ACRAConstants)) {
				SetHandle (JNIEnv.CreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				return;
			}
			// Looks up the constructor "<init>" with signature "()V" once, then reuses the ID for
			// every later instance.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// NewObject returns a local reference. TransferLocalRef hands it to this wrapper,
			// which then owns the new Java object's reference.
			SetHandle (
					JNIEnv.NewObject (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
		}

	}
}
