/*
 * Exposes a Java class to C# through the Android.Runtime JNI bridge, so that C# code can create,
 * configure and query its objects. Constants mirror the Java static finals. The Months array and
 * every method go through JNI ids that are looked up on first use and then cached in static
 * fields. Calls from C# go to the Java object behind Handle, which the constructors must set
 * before any member is used. The n_ callbacks and their handler delegates run the other way: they
 * let Java reach C# overrides when a managed subclass replaces Facility, Hostname,
 * CreateMessageData, SetHeader, SetSeverity or SetTag.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Google.Code.Microlog4android.Appender {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']"
	[global::Android.Runtime.Register ("com/google/code/microlog4android/appender/SyslogMessage", DoNotGenerateAcw=true)]
	public class SyslogMessage : global::Java.Lang.Object {
		/// <summary>
		/// Zero means the field id has not been looked up yet; both accessors of Months fill it on
		/// first use and reuse it afterwards.
		/// </summary>
		static IntPtr MONTHS_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='MONTHS']"
		[Register ("MONTHS")]
		public static IList<string> Months {
			// Each read builds a new managed list from the current Java array, so editing the
			// returned list does not change the Java field; assign Months to write it back.
			get {
				if (MONTHS_jfieldId == IntPtr.Zero)
					MONTHS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MONTHS", "[Ljava/lang/String;");
				// TransferLocalRef lets the array wrapper take over the local reference returned
				// by GetStaticObjectField and release it once the contents have been copied.
				return JavaArray<string>.FromJniHandle (JNIEnv.GetStaticObjectField (class_ref, MONTHS_jfieldId), JniHandleOwnership.TransferLocalRef);
			}

			// Replaces the whole static Java array with a Java copy of the given list.
			set {
				if (MONTHS_jfieldId == IntPtr.Zero)
					MONTHS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MONTHS", "[Ljava/lang/String;");
				// The value is converted into a fresh Java array held by a local reference, which
				// is then stored in the static field.
				IntPtr native_value = JavaArray<string>.ToLocalJniHandle (value);
				JNIEnv.SetStaticField(class_ref, MONTHS_jfieldId, native_value);
				// The static field now holds its own reference to the array, so the temporary
				// local reference is deleted here rather than left to pile up in the current JNI
				// frame.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='DEFAULT_MESSAGE_BUFFER_SIZE']"
		[Register ("DEFAULT_MESSAGE_BUFFER_SIZE")]
		public const int DefaultMessageBufferSize = 128;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='DEFAULT_SYSLOG_PORT']"
		[Register ("DEFAULT_SYSLOG_PORT")]
		public const int DefaultSyslogPort = 514;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='DEFAULT_SYSLOG_TAG']"
		[Register ("DEFAULT_SYSLOG_TAG")]
		public const string DefaultSyslogTag = "microlog";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='FACILITY_KERNAL_MESSAGE']"
		[Register ("FACILITY_KERNAL_MESSAGE")]
		public const sbyte FacilityKernalMessage = 0;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='FACILITY_LOCAL_USE_0']"
		[Register ("FACILITY_LOCAL_USE_0")]
		public const sbyte FacilityLocalUse0 = 16;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='FACILITY_LOCAL_USE_1']"
		[Register ("FACILITY_LOCAL_USE_1")]
		public const sbyte FacilityLocalUse1 = 17;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='FACILITY_LOCAL_USE_2']"
		[Register ("FACILITY_LOCAL_USE_2")]
		public const sbyte FacilityLocalUse2 = 18;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='FACILITY_LOCAL_USE_3']"
		[Register ("FACILITY_LOCAL_USE_3")]
		public const sbyte FacilityLocalUse3 = 19;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='FACILITY_LOCAL_USE_4']"
		[Register ("FACILITY_LOCAL_USE_4")]
		public const sbyte FacilityLocalUse4 = 20;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='FACILITY_LOCAL_USE_5']"
		[Register ("FACILITY_LOCAL_USE_5")]
		public const sbyte FacilityLocalUse5 = 21;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='FACILITY_LOCAL_USE_6']"
		[Register ("FACILITY_LOCAL_USE_6")]
		public const sbyte FacilityLocalUse6 = 22;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='FACILITY_LOCAL_USE_7']"
		[Register ("FACILITY_LOCAL_USE_7")]
		public const sbyte FacilityLocalUse7 = 23;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='FACILITY_LOG_ALERT']"
		[Register ("FACILITY_LOG_ALERT")]
		public const sbyte FacilityLogAlert = 14;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='FACILITY_LOG_AUDIT']"
		[Register ("FACILITY_LOG_AUDIT")]
		public const sbyte FacilityLogAudit = 13;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='FACILITY_MAIL_SYSTEM']"
		[Register ("FACILITY_MAIL_SYSTEM")]
		public const sbyte FacilityMailSystem = 2;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='FACILITY_SECURITY_MESSAGE']"
		[Register ("FACILITY_SECURITY_MESSAGE")]
		public const sbyte FacilitySecurityMessage = 4;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='FACILITY_SYSTEM_DAEMONS']"
		[Register ("FACILITY_SYSTEM_DAEMONS")]
		public const sbyte FacilitySystemDaemons = 3;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='FACILITY_USER_LEVEL_MESSAGE']"
		[Register ("FACILITY_USER_LEVEL_MESSAGE")]
		public const sbyte FacilityUserLevelMessage = 1;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='SEVERITY_ALERT']"
		[Register ("SEVERITY_ALERT")]
		public const sbyte SeverityAlert = 1;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='SEVERITY_CRITICAL']"
		[Register ("SEVERITY_CRITICAL")]
		public const sbyte SeverityCritical = 2;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='SEVERITY_DEBUG']"
		[Register ("SEVERITY_DEBUG")]
		public const sbyte SeverityDebug = 7;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='SEVERITY_EMERGENCY']"
		[Register ("SEVERITY_EMERGENCY")]
		public const sbyte SeverityEmergency = 0;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='SEVERITY_ERROR']"
		[Register ("SEVERITY_ERROR")]
		public const sbyte SeverityError = 3;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='SEVERITY_INFORMATIONAL']"
		[Register ("SEVERITY_INFORMATIONAL")]
		public const sbyte SeverityInformational = 6;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='SEVERITY_NOTICE']"
		[Register ("SEVERITY_NOTICE")]
		public const sbyte SeverityNotice = 5;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='SEVERITY_WARNING']"
		[Register ("SEVERITY_WARNING")]
		public const sbyte SeverityWarning = 4;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/field[@name='TEN']"
		[Register ("TEN")]
		public const int Ten = 10;

		/// <summary>
		/// Holds the class reference that FindClass stores through its ref argument, so the lookup
		/// by name happens only while this is still zero.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Every JNI id lookup and nonvirtual call below goes through this property to reach the
		/// Java class.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/code/microlog4android/appender/SyslogMessage", ref java_class_handle);
			}
		}

		/// <summary>
		/// The accessors pass this class to the nonvirtual calls when the instance is a managed
		/// subclass, so that the Java implementation declared on this class runs.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Members compare GetType() with this type to decide between virtual and nonvirtual calls:
		/// equal means the object is exactly this binding type.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (SyslogMessage); }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer tells the base class whether it takes
		/// over the given reference or must leave it to the caller.
		/// </summary>
		protected SyslogMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/constructor[@name='SyslogMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SyslogMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means the base constructor already bound this wrapper to a Java
			// object, so no new Java instance may be created.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the instance is created from the Java type registered for
			// that subclass, with the no-argument signature, instead of from this class.
			if (GetType () != typeof (SyslogMessage)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				// Allocation and the constructor call happen in two steps, with SetHandle between
				// them, so the wrapper already owns the new object when the Java constructor runs.
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// Only the exact binding type reaches this point; it uses the cached id of the Java
			// no-argument constructor.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Caching the delegate in a static field reuses one instance for every registration and
		/// keeps it reachable while native code may call it.
		/// </summary>
		static Delegate cb_getFacility;
		static Delegate cb_setFacility_B;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on Facility names this handler; nothing in this C# code calls it
		/// directly, which is why warning 0169 is disabled around it.
		/// </summary>
		static Delegate GetGetFacilityHandler ()
		{
			if (cb_getFacility == null)
				cb_getFacility = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, sbyte>) n_GetFacility);
			return cb_getFacility;
		}

		/// <summary>
		/// Java enters here when a Java-side getFacility call reaches a managed subclass. GetObject
		/// uses DoNotTransfer because the this reference belongs to the JNI caller.
		/// </summary>
		static sbyte n_GetFacility (IntPtr jnienv, IntPtr native__this)
		{
			SyslogMessage __this = global::Java.Lang.Object.GetObject<SyslogMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads through the virtual property, so a C# override of Facility supplies the value
			// returned to Java.
			return __this.Facility;
		}

		static Delegate GetSetFacility_BHandler ()
		{
			if (cb_setFacility_B == null)
				cb_setFacility_B = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, sbyte>) n_SetFacility_B);
			return cb_setFacility_B;
		}

		/// <summary>
		/// Java calls this setter entry point with the byte argument already as sbyte; the virtual
		/// Facility setter then runs any override.
		/// </summary>
		static void n_SetFacility_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			SyslogMessage __this = global::Java.Lang.Object.GetObject<SyslogMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Facility = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getFacility;
		static IntPtr id_setFacility_B;
		/// <summary>
		/// Java byte maps to sbyte, so the values range from -128 to 127; every facility constant
		/// in this class fits within 0 to 23.
		/// </summary>
		public virtual unsafe sbyte Facility {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/method[@name='getFacility' and count(parameter)=0]"
			[Register ("getFacility", "()B", "GetGetFacilityHandler")]
			get {
				if (id_getFacility == IntPtr.Zero)
					id_getFacility = JNIEnv.GetMethodID (class_ref, "getFacility", "()B");
				try {
					// Example: if a subclass overrides Facility and calls base.Facility, a virtual
					// call would return to n_GetFacility and the override again without end. The
					// nonvirtual call through ThresholdClass instead runs the Java implementation
					// once.
					if (GetType () == ThresholdType)
						return JNIEnv.CallByteMethod  (Handle, id_getFacility);
					else
						return JNIEnv.CallNonvirtualByteMethod  (Handle, ThresholdClass, id_getFacility);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/method[@name='setFacility' and count(parameter)=1 and parameter[1][@type='byte']]"
			[Register ("setFacility", "(B)V", "GetSetFacility_BHandler")]
			set {
				if (id_setFacility_B == IntPtr.Zero)
					id_setFacility_B = JNIEnv.GetMethodID (class_ref, "setFacility", "(B)V");
				try {
					// The single argument lives on the stack only for the duration of this call.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setFacility_B, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setFacility_B, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// These delegates stay null until the runtime asks for the matching handler; afterwards
		/// the cached instance is reused.
		/// </summary>
		static Delegate cb_getHostname;
		static Delegate cb_setHostname_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetHostnameHandler ()
		{
			if (cb_getHostname == null)
				cb_getHostname = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetHostname);
			return cb_getHostname;
		}

		/// <summary>
		/// NewString hands Java a new local reference to the result string as the return value of
		/// this callback.
		/// </summary>
		static IntPtr n_GetHostname (IntPtr jnienv, IntPtr native__this)
		{
			SyslogMessage __this = global::Java.Lang.Object.GetObject<SyslogMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Hostname);
		}

		static Delegate GetSetHostname_Ljava_lang_String_Handler ()
		{
			if (cb_setHostname_Ljava_lang_String_ == null)
				cb_setHostname_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetHostname_Ljava_lang_String_);
			return cb_setHostname_Ljava_lang_String_;
		}

		static void n_SetHostname_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			SyslogMessage __this = global::Java.Lang.Object.GetObject<SyslogMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves the argument reference to the JNI caller, which still owns it.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Hostname = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getHostname;
		static IntPtr id_setHostname_Ljava_lang_String_;
		/// <summary>
		/// Each get returns a new C# string converted from the Java string; each set passes a Java
		/// copy of the C# string.
		/// </summary>
		public virtual unsafe string Hostname {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/method[@name='getHostname' and count(parameter)=0]"
			[Register ("getHostname", "()Ljava/lang/String;", "GetGetHostnameHandler")]
			get {
				if (id_getHostname == IntPtr.Zero)
					id_getHostname = JNIEnv.GetMethodID (class_ref, "getHostname", "()Ljava/lang/String;");
				try {
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getHostname), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getHostname), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/method[@name='setHostname' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setHostname", "(Ljava/lang/String;)V", "GetSetHostname_Ljava_lang_String_Handler")]
			set {
				if (id_setHostname_Ljava_lang_String_ == IntPtr.Zero)
					id_setHostname_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setHostname", "(Ljava/lang/String;)V");
				// The Java copy of value is held in a local reference that the finally block
				// deletes whether the call returns or throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setHostname_Ljava_lang_String_, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setHostname_Ljava_lang_String_, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached delegate for the callback that lets Java reach a C# override of
		/// CreateMessageData.
		/// </summary>
		static Delegate cb_createMessageData_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetCreateMessageData_Ljava_lang_String_Handler ()
		{
			if (cb_createMessageData_Ljava_lang_String_ == null)
				cb_createMessageData_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateMessageData_Ljava_lang_String_);
			return cb_createMessageData_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java argument to a C# string, runs the virtual C# method, and returns the
		/// result to Java as a new Java string.
		/// </summary>
		static IntPtr n_CreateMessageData_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			SyslogMessage __this = global::Java.Lang.Object.GetObject<SyslogMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.CreateMessageData (p0));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_createMessageData_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/method[@name='createMessageData' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("createMessageData", "(Ljava/lang/String;)Ljava/lang/String;", "GetCreateMessageData_Ljava_lang_String_Handler")]
		public virtual unsafe string CreateMessageData (string p0)
		{
			if (id_createMessageData_Ljava_lang_String_ == IntPtr.Zero)
				id_createMessageData_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "createMessageData", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Uses the same virtual/nonvirtual choice as Facility, so base.CreateMessageData
				// in an override runs the Java implementation instead of calling back into itself.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_createMessageData_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_createMessageData_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the Java copy of p0 even if the call throws, so repeated messages do not
				// fill the local reference table.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for the callback used when a managed subclass overrides SetHeader.
		/// </summary>
		static Delegate cb_setHeader_Z;
#pragma warning disable 0169
		static Delegate GetSetHeader_ZHandler ()
		{
			if (cb_setHeader_Z == null)
				cb_setHeader_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetHeader_Z);
			return cb_setHeader_Z;
		}

		/// <summary>
		/// Java passes the boolean straight through; the call reaches the virtual C# SetHeader and
		/// any override of it.
		/// </summary>
		static void n_SetHeader_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			SyslogMessage __this = global::Java.Lang.Object.GetObject<SyslogMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetHeader (p0);
		}
#pragma warning restore 0169

		static IntPtr id_setHeader_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/method[@name='setHeader' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setHeader", "(Z)V", "GetSetHeader_ZHandler")]
		public virtual unsafe void SetHeader (bool p0)
		{
			if (id_setHeader_Z == IntPtr.Zero)
				id_setHeader_Z = JNIEnv.GetMethodID (class_ref, "setHeader", "(Z)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setHeader_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setHeader_Z, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the callback used when a managed subclass overrides SetSeverity.
		/// </summary>
		static Delegate cb_setSeverity_B;
#pragma warning disable 0169
		static Delegate GetSetSeverity_BHandler ()
		{
			if (cb_setSeverity_B == null)
				cb_setSeverity_B = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, sbyte>) n_SetSeverity_B);
			return cb_setSeverity_B;
		}

		/// <summary>
		/// Forwards the byte Java passed into the virtual C# SetSeverity, so an override sees every
		/// value the Java side sets.
		/// </summary>
		static void n_SetSeverity_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			SyslogMessage __this = global::Java.Lang.Object.GetObject<SyslogMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetSeverity (p0);
		}
#pragma warning restore 0169

		static IntPtr id_setSeverity_B;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/method[@name='setSeverity' and count(parameter)=1 and parameter[1][@type='byte']]"
		[Register ("setSeverity", "(B)V", "GetSetSeverity_BHandler")]
		public virtual unsafe void SetSeverity (sbyte p0)
		{
			if (id_setSeverity_B == IntPtr.Zero)
				id_setSeverity_B = JNIEnv.GetMethodID (class_ref, "setSeverity", "(B)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setSeverity_B, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setSeverity_B, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the callback used when a managed subclass overrides SetTag.
		/// </summary>
		static Delegate cb_setTag_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetTag_Ljava_lang_String_Handler ()
		{
			if (cb_setTag_Ljava_lang_String_ == null)
				cb_setTag_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTag_Ljava_lang_String_);
			return cb_setTag_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java argument to a C# string without taking over its reference, then calls
		/// the virtual SetTag.
		/// </summary>
		static void n_SetTag_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			SyslogMessage __this = global::Java.Lang.Object.GetObject<SyslogMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetTag (p0);
		}
#pragma warning restore 0169

		static IntPtr id_setTag_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.appender']/class[@name='SyslogMessage']/method[@name='setTag' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setTag", "(Ljava/lang/String;)V", "GetSetTag_Ljava_lang_String_Handler")]
		public virtual unsafe void SetTag (string p0)
		{
			if (id_setTag_Ljava_lang_String_ == IntPtr.Zero)
				id_setTag_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setTag", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// The same GetType() check as the other members keeps a base.SetTag call from a
				// managed override on the Java implementation.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setTag_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setTag_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
	}
}
