/*
 * Lets managed code read the values of a Java object implementing the
 * org/acra/annotation/ReportsCrashes annotation interface through IReportsCrashes. The constructor
 * checks the handle against java_class_ref and keeps a global reference to the object's concrete
 * class in class_ref. Each public accessor looks up its Java method ID against class_ref on first
 * use, caches it in a per-instance id_ field, calls it through JNIEnv and converts the result. The
 * static n_ methods go the other way, turning a native call on a Java handle into a call on the
 * managed peer, and each Get...Handler caches one delegate around its n_ method. Dispose releases
 * class_ref.
 */
using System;
using Android.Runtime;

namespace Org.Acra.Annotation
{
	/// <summary>
	/// Binds this type to the Java name org/acra/annotation/ReportsCrashes; DoNotGenerateAcw=true
	/// tells the Android build not to emit a Java callable wrapper class for it, since the Java
	/// type already exists.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("org/acra/annotation/ReportsCrashes", DoNotGenerateAcw=true)]
	internal class IReportsCrashesInvoker : global::Java.Lang.Object, global::Org.Acra.Annotation.IReportsCrashes {
		/// <summary>
		/// Global JNI reference to the runtime class of the wrapped object, not to the annotation
		/// interface, so method IDs resolve against the concrete class. This instance owns it: the
		/// constructor creates it and Dispose deletes it and sets it back to IntPtr.Zero.
		/// </summary>
		private IntPtr class_ref;

		/// <summary>
		/// Hides the inherited GetObject with a version typed to IReportsCrashes; it hands the
		/// handle and the ownership mode straight to the generic Java.Lang.Object.GetObject, so the
		/// transfer value decides whether the caller's JNI reference is taken over.
		/// </summary>
		public static new global::Org.Acra.Annotation.IReportsCrashes GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument of the base constructor call, so a handle of the wrong Java type is
		/// rejected with InvalidCastException before the base class ever takes ownership of it. It
		/// reads the static java_class_ref, so that field is set before the first check.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// The message names the object's actual Java class, taken from the instance, next to
			// the expected org.acra.annotation.ReportsCrashes, so a mismatched cast shows both
			// sides.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
						JNIEnv.GetClassNameFromInstance (handle), "org.acra.annotation.ReportsCrashes"));
			// The handle is returned unchanged; the method only checks and never converts.
			return handle;
		}

		/// <summary>
		/// Releases the class reference before the base class disposes the object handle itself.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// The zero check makes a second Dispose call harmless: the first call deletes the
			// global reference and clears the field, so the second finds IntPtr.Zero and skips
			// DeleteGlobalRef.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Cleared even when it was already zero, so ThresholdClass reports no class after
			// disposal. The cached id_ fields are left as they are.
			this.class_ref = IntPtr.Zero;
			// Passing disposing on lets the base class release the object handle according to the
			// ownership chosen at construction.
			base.Dispose (disposing);
		}

		/// <summary>
		/// Order matters: Validate checks the raw handle, the base constructor adopts it according
		/// to transfer, and only then is Handle valid for GetObjectClass.
		/// </summary>
		public IReportsCrashesInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference, which lives only until the current JNI
			// frame returns.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// Promoting it to a global reference lets class_ref outlive this constructor and be
			// reused by every later method lookup on this instance.
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			// The local reference is no longer needed once the global one exists; deleting it
			// keeps it from holding a slot in the JNI local reference table.
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Reports class_ref to the Java.Lang.Object base as the Java class this wrapper works
		/// against; after Dispose this is IntPtr.Zero.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		/// <summary>
		/// Names this invoker as the managed type matching ThresholdClass, paired with class_ref
		/// for the base class.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (IReportsCrashesInvoker); }
		}

		/// <summary>
		/// Static cache for the callback delegate, shared by every instance and built on first
		/// request by GetAdditionalDropBoxTagsHandler.
		/// </summary>
		static Delegate cb_additionalDropBoxTags;
		/// <summary>
		/// Native-to-managed entry point: jnienv is unused, native__this is looked up as the
		/// managed IReportsCrashes with DoNotTransfer because the calling JNI frame still owns that
		/// reference.
		/// </summary>
		static IntPtr n_AdditionalDropBoxTags (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			// The managed string array is copied into a new Java String array; its handle is what
			// the native caller receives.
			return JNIEnv.NewArray (__this.AdditionalDropBoxTags ());
		}

		/// <summary>
		/// Builds the delegate once through JNINativeWrapper.CreateDelegate; the explicit
		/// Func&lt;IntPtr, IntPtr, IntPtr&gt; cast picks the exact delegate shape, matching the env
		/// pointer, the object handle and an object-reference result.
		/// </summary>
		static Delegate GetAdditionalDropBoxTagsHandler ()
		{
			// A null field means first use; later calls return the same delegate instance.
			if (cb_additionalDropBoxTags == null)
				cb_additionalDropBoxTags = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AdditionalDropBoxTags);
			return cb_additionalDropBoxTags;
		}

		/// <summary>
		/// Per-instance method ID cache; IntPtr.Zero means the lookup has not happened yet. It is
		/// tied to class_ref, which is why it is not static.
		/// </summary>
		IntPtr id_additionalDropBoxTags;
		/// <summary>
		/// First call looks up additionalDropBoxTags on class_ref and stores the ID; every later
		/// call skips the lookup and only makes the JNI call.
		/// </summary>
		public string[] AdditionalDropBoxTags ()
		{
			// The descriptor "()[Ljava/lang/String;" means no parameters and a String array
			// result, so the lookup fails unless the Java method has exactly that shape.
			if (id_additionalDropBoxTags == IntPtr.Zero)
				id_additionalDropBoxTags = JNIEnv.GetMethodID (class_ref, "additionalDropBoxTags", "()[Ljava/lang/String;");
			// CallObjectMethod returns a local reference; TransferLocalRef hands it to GetArray,
			// which takes over that reference while copying the elements into a managed string[]
			// using typeof(string) as the element type.
			return (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_additionalDropBoxTags), JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		static Delegate cb_additionalSharedPreferences;
		/// <summary>
		/// Same pattern as n_AdditionalDropBoxTags: resolve the peer without taking the reference,
		/// call the managed member, return a freshly built Java String array.
		/// </summary>
		static IntPtr n_AdditionalSharedPreferences (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.AdditionalSharedPreferences ());
		}

		static Delegate GetAdditionalSharedPreferencesHandler ()
		{
			if (cb_additionalSharedPreferences == null)
				cb_additionalSharedPreferences = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AdditionalSharedPreferences);
			return cb_additionalSharedPreferences;
		}

		IntPtr id_additionalSharedPreferences;
		/// <summary>
		/// Reads additionalSharedPreferences with the same lazy lookup through
		/// id_additionalSharedPreferences.
		/// </summary>
		public string[] AdditionalSharedPreferences ()
		{
			if (id_additionalSharedPreferences == IntPtr.Zero)
				id_additionalSharedPreferences = JNIEnv.GetMethodID (class_ref, "additionalSharedPreferences", "()[Ljava/lang/String;");
			// The returned array reference is consumed by GetArray through TransferLocalRef, so no
			// Java local reference is left for the caller to delete.
			return (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_additionalSharedPreferences), JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		static Delegate cb_applicationLogFile;
		/// <summary>
		/// String results go back to Java through JNIEnv.NewString, which creates a new Java string
		/// from the managed one.
		/// </summary>
		static IntPtr n_ApplicationLogFile (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ApplicationLogFile ());
		}

		static Delegate GetApplicationLogFileHandler ()
		{
			if (cb_applicationLogFile == null)
				cb_applicationLogFile = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ApplicationLogFile);
			return cb_applicationLogFile;
		}

		IntPtr id_applicationLogFile;
		/// <summary>
		/// String-valued accessors use descriptor "()Ljava/lang/String;" and read the result with
		/// JNIEnv.GetString instead of GetArray.
		/// </summary>
		public string ApplicationLogFile ()
		{
			if (id_applicationLogFile == IntPtr.Zero)
				id_applicationLogFile = JNIEnv.GetMethodID (class_ref, "applicationLogFile", "()Ljava/lang/String;");
			// GetString with TransferLocalRef turns the returned local reference into a managed
			// string and takes over that reference in the same step.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_applicationLogFile), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the first int-valued callback; the int members below all repeat this
		/// shape with Func&lt;IntPtr, IntPtr, int&gt;.
		/// </summary>
		static Delegate cb_applicationLogFileLines;
		/// <summary>
		/// Primitive results need no conversion: the int from the managed member is returned to JNI
		/// as it is.
		/// </summary>
		static int n_ApplicationLogFileLines (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ApplicationLogFileLines ();
		}

		static Delegate GetApplicationLogFileLinesHandler ()
		{
			if (cb_applicationLogFileLines == null)
				cb_applicationLogFileLines = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ApplicationLogFileLines);
			return cb_applicationLogFileLines;
		}

		IntPtr id_applicationLogFileLines;
		/// <summary>
		/// Int-valued accessors call CallIntMethod, which returns a primitive, so there is no local
		/// reference to transfer or release.
		/// </summary>
		public int ApplicationLogFileLines ()
		{
			if (id_applicationLogFileLines == IntPtr.Zero)
				id_applicationLogFileLines = JNIEnv.GetMethodID (class_ref, "applicationLogFileLines", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_applicationLogFileLines);
		}

		static Delegate cb_connectionTimeout;
		static int n_ConnectionTimeout (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ConnectionTimeout ();
		}

		static Delegate GetConnectionTimeoutHandler ()
		{
			if (cb_connectionTimeout == null)
				cb_connectionTimeout = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ConnectionTimeout);
			return cb_connectionTimeout;
		}

		IntPtr id_connectionTimeout;
		/// <summary>
		/// Same int accessor shape; the lookup happens on the first call, for example the first
		/// ConnectionTimeout() looks up connectionTimeout and the second reuses
		/// id_connectionTimeout.
		/// </summary>
		public int ConnectionTimeout ()
		{
			if (id_connectionTimeout == IntPtr.Zero)
				id_connectionTimeout = JNIEnv.GetMethodID (class_ref, "connectionTimeout", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_connectionTimeout);
		}

		static Delegate cb_customReportContent;
		/// <summary>
		/// Callback for an array of ReportField values rather than strings.
		/// </summary>
		static IntPtr n_CustomReportContent (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			// The generic NewArray<ReportField> builds a Java array whose element type comes from
			// ReportField's Java binding, not a String array.
			return JNIEnv.NewArray<global::Org.Acra.ReportField> (__this.CustomReportContent ());
		}

		static Delegate GetCustomReportContentHandler ()
		{
			if (cb_customReportContent == null)
				cb_customReportContent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_CustomReportContent);
			return cb_customReportContent;
		}

		IntPtr id_customReportContent;
		/// <summary>
		/// Reads a ReportField array; the descriptor "()[Lorg/acra/ReportField;" must match the
		/// Java return type exactly.
		/// </summary>
		public global::Org.Acra.ReportField[] CustomReportContent ()
		{
			if (id_customReportContent == IntPtr.Zero)
				id_customReportContent = JNIEnv.GetMethodID (class_ref, "customReportContent", "()[Lorg/acra/ReportField;");
			// typeof(ReportField) tells GetArray to wrap each element as a managed ReportField
			// before the result is cast to ReportField[].
			return (global::Org.Acra.ReportField[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_customReportContent), JniHandleOwnership.TransferLocalRef, typeof (global::Org.Acra.ReportField));
		}

		static Delegate cb_deleteOldUnsentReportsOnApplicationStart;
		/// <summary>
		/// Boolean callbacks return the managed bool directly, matching the Func&lt;IntPtr, IntPtr,
		/// bool&gt; delegate built by their handler.
		/// </summary>
		static bool n_DeleteOldUnsentReportsOnApplicationStart (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DeleteOldUnsentReportsOnApplicationStart ();
		}

		static Delegate GetDeleteOldUnsentReportsOnApplicationStartHandler ()
		{
			if (cb_deleteOldUnsentReportsOnApplicationStart == null)
				cb_deleteOldUnsentReportsOnApplicationStart = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_DeleteOldUnsentReportsOnApplicationStart);
			return cb_deleteOldUnsentReportsOnApplicationStart;
		}

		IntPtr id_deleteOldUnsentReportsOnApplicationStart;
		/// <summary>
		/// Boolean accessors use descriptor "()Z", Z being the JNI code for boolean, and
		/// CallBooleanMethod.
		/// </summary>
		public bool DeleteOldUnsentReportsOnApplicationStart ()
		{
			if (id_deleteOldUnsentReportsOnApplicationStart == IntPtr.Zero)
				id_deleteOldUnsentReportsOnApplicationStart = JNIEnv.GetMethodID (class_ref, "deleteOldUnsentReportsOnApplicationStart", "()Z");
			// The Java boolean comes back as a managed bool; like the int calls, nothing needs
			// releasing.
			return JNIEnv.CallBooleanMethod  (Handle, id_deleteOldUnsentReportsOnApplicationStart);
		}

		static Delegate cb_deleteUnapprovedReportsOnApplicationStart;
		static bool n_DeleteUnapprovedReportsOnApplicationStart (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DeleteUnapprovedReportsOnApplicationStart ();
		}

		static Delegate GetDeleteUnapprovedReportsOnApplicationStartHandler ()
		{
			if (cb_deleteUnapprovedReportsOnApplicationStart == null)
				cb_deleteUnapprovedReportsOnApplicationStart = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_DeleteUnapprovedReportsOnApplicationStart);
			return cb_deleteUnapprovedReportsOnApplicationStart;
		}

		IntPtr id_deleteUnapprovedReportsOnApplicationStart;
		public bool DeleteUnapprovedReportsOnApplicationStart ()
		{
			if (id_deleteUnapprovedReportsOnApplicationStart == IntPtr.Zero)
				id_deleteUnapprovedReportsOnApplicationStart = JNIEnv.GetMethodID (class_ref, "deleteUnapprovedReportsOnApplicationStart", "()Z");
			return JNIEnv.CallBooleanMethod  (Handle, id_deleteUnapprovedReportsOnApplicationStart);
		}

		static Delegate cb_disableSSLCertValidation;
		static bool n_DisableSSLCertValidation (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DisableSSLCertValidation ();
		}

		static Delegate GetDisableSSLCertValidationHandler ()
		{
			if (cb_disableSSLCertValidation == null)
				cb_disableSSLCertValidation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_DisableSSLCertValidation);
			return cb_disableSSLCertValidation;
		}

		IntPtr id_disableSSLCertValidation;
		/// <summary>
		/// Only reads the boolean value stored on the Java object; this wrapper does not act on it.
		/// </summary>
		public bool DisableSSLCertValidation ()
		{
			if (id_disableSSLCertValidation == IntPtr.Zero)
				id_disableSSLCertValidation = JNIEnv.GetMethodID (class_ref, "disableSSLCertValidation", "()Z");
			return JNIEnv.CallBooleanMethod  (Handle, id_disableSSLCertValidation);
		}

		static Delegate cb_dropboxCollectionMinutes;
		static int n_DropboxCollectionMinutes (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DropboxCollectionMinutes ();
		}

		static Delegate GetDropboxCollectionMinutesHandler ()
		{
			if (cb_dropboxCollectionMinutes == null)
				cb_dropboxCollectionMinutes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_DropboxCollectionMinutes);
			return cb_dropboxCollectionMinutes;
		}

		IntPtr id_dropboxCollectionMinutes;
		/// <summary>
		/// Int accessor for dropboxCollectionMinutes; the value is passed through unchanged with no
		/// range check.
		/// </summary>
		public int DropboxCollectionMinutes ()
		{
			if (id_dropboxCollectionMinutes == IntPtr.Zero)
				id_dropboxCollectionMinutes = JNIEnv.GetMethodID (class_ref, "dropboxCollectionMinutes", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_dropboxCollectionMinutes);
		}

		static Delegate cb_excludeMatchingSettingsKeys;
		static IntPtr n_ExcludeMatchingSettingsKeys (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.ExcludeMatchingSettingsKeys ());
		}

		static Delegate GetExcludeMatchingSettingsKeysHandler ()
		{
			if (cb_excludeMatchingSettingsKeys == null)
				cb_excludeMatchingSettingsKeys = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ExcludeMatchingSettingsKeys);
			return cb_excludeMatchingSettingsKeys;
		}

		IntPtr id_excludeMatchingSettingsKeys;
		/// <summary>
		/// Same lazy-lookup array accessor as AdditionalDropBoxTags, for
		/// excludeMatchingSettingsKeys.
		/// </summary>
		public string[] ExcludeMatchingSettingsKeys ()
		{
			if (id_excludeMatchingSettingsKeys == IntPtr.Zero)
				id_excludeMatchingSettingsKeys = JNIEnv.GetMethodID (class_ref, "excludeMatchingSettingsKeys", "()[Ljava/lang/String;");
			return (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_excludeMatchingSettingsKeys), JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		static Delegate cb_excludeMatchingSharedPreferencesKeys;
		static IntPtr n_ExcludeMatchingSharedPreferencesKeys (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.ExcludeMatchingSharedPreferencesKeys ());
		}

		static Delegate GetExcludeMatchingSharedPreferencesKeysHandler ()
		{
			if (cb_excludeMatchingSharedPreferencesKeys == null)
				cb_excludeMatchingSharedPreferencesKeys = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ExcludeMatchingSharedPreferencesKeys);
			return cb_excludeMatchingSharedPreferencesKeys;
		}

		IntPtr id_excludeMatchingSharedPreferencesKeys;
		/// <summary>
		/// Same array accessor shape, for excludeMatchingSharedPreferencesKeys.
		/// </summary>
		public string[] ExcludeMatchingSharedPreferencesKeys ()
		{
			if (id_excludeMatchingSharedPreferencesKeys == IntPtr.Zero)
				id_excludeMatchingSharedPreferencesKeys = JNIEnv.GetMethodID (class_ref, "excludeMatchingSharedPreferencesKeys", "()[Ljava/lang/String;");
			return (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_excludeMatchingSharedPreferencesKeys), JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		static Delegate cb_forceCloseDialogAfterToast;
		static bool n_ForceCloseDialogAfterToast (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ForceCloseDialogAfterToast ();
		}

		static Delegate GetForceCloseDialogAfterToastHandler ()
		{
			if (cb_forceCloseDialogAfterToast == null)
				cb_forceCloseDialogAfterToast = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_ForceCloseDialogAfterToast);
			return cb_forceCloseDialogAfterToast;
		}

		IntPtr id_forceCloseDialogAfterToast;
		public bool ForceCloseDialogAfterToast ()
		{
			if (id_forceCloseDialogAfterToast == IntPtr.Zero)
				id_forceCloseDialogAfterToast = JNIEnv.GetMethodID (class_ref, "forceCloseDialogAfterToast", "()Z");
			return JNIEnv.CallBooleanMethod  (Handle, id_forceCloseDialogAfterToast);
		}

		static Delegate cb_formKey;
		static IntPtr n_FormKey (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.FormKey ());
		}

		static Delegate GetFormKeyHandler ()
		{
			if (cb_formKey == null)
				cb_formKey = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_FormKey);
			return cb_formKey;
		}

		IntPtr id_formKey;
		/// <summary>
		/// String accessor; each call crosses into Java again, since only the method ID is cached
		/// and not the value.
		/// </summary>
		public string FormKey ()
		{
			if (id_formKey == IntPtr.Zero)
				id_formKey = JNIEnv.GetMethodID (class_ref, "formKey", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_formKey), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_formUri;
		static IntPtr n_FormUri (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.FormUri ());
		}

		static Delegate GetFormUriHandler ()
		{
			if (cb_formUri == null)
				cb_formUri = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_FormUri);
			return cb_formUri;
		}

		IntPtr id_formUri;
		/// <summary>
		/// String accessor for formUri, same lookup and GetString conversion as FormKey.
		/// </summary>
		public string FormUri ()
		{
			if (id_formUri == IntPtr.Zero)
				id_formUri = JNIEnv.GetMethodID (class_ref, "formUri", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_formUri), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_formUriBasicAuthLogin;
		static IntPtr n_FormUriBasicAuthLogin (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.FormUriBasicAuthLogin ());
		}

		static Delegate GetFormUriBasicAuthLoginHandler ()
		{
			if (cb_formUriBasicAuthLogin == null)
				cb_formUriBasicAuthLogin = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_FormUriBasicAuthLogin);
			return cb_formUriBasicAuthLogin;
		}

		IntPtr id_formUriBasicAuthLogin;
		public string FormUriBasicAuthLogin ()
		{
			if (id_formUriBasicAuthLogin == IntPtr.Zero)
				id_formUriBasicAuthLogin = JNIEnv.GetMethodID (class_ref, "formUriBasicAuthLogin", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_formUriBasicAuthLogin), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_formUriBasicAuthPassword;
		static IntPtr n_FormUriBasicAuthPassword (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.FormUriBasicAuthPassword ());
		}

		static Delegate GetFormUriBasicAuthPasswordHandler ()
		{
			if (cb_formUriBasicAuthPassword == null)
				cb_formUriBasicAuthPassword = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_FormUriBasicAuthPassword);
			return cb_formUriBasicAuthPassword;
		}

		IntPtr id_formUriBasicAuthPassword;
		/// <summary>
		/// String accessor for formUriBasicAuthPassword; the value is read from Java on every call
		/// and never stored in a field here.
		/// </summary>
		public string FormUriBasicAuthPassword ()
		{
			if (id_formUriBasicAuthPassword == IntPtr.Zero)
				id_formUriBasicAuthPassword = JNIEnv.GetMethodID (class_ref, "formUriBasicAuthPassword", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_formUriBasicAuthPassword), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_googleFormUrlFormat;
		static IntPtr n_GoogleFormUrlFormat (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GoogleFormUrlFormat ());
		}

		static Delegate GetGoogleFormUrlFormatHandler ()
		{
			if (cb_googleFormUrlFormat == null)
				cb_googleFormUrlFormat = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GoogleFormUrlFormat);
			return cb_googleFormUrlFormat;
		}

		IntPtr id_googleFormUrlFormat;
		public string GoogleFormUrlFormat ()
		{
			if (id_googleFormUrlFormat == IntPtr.Zero)
				id_googleFormUrlFormat = JNIEnv.GetMethodID (class_ref, "googleFormUrlFormat", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_googleFormUrlFormat), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_httpMethod;
		/// <summary>
		/// Callback for an object-typed result that is neither a string nor an array.
		/// </summary>
		static IntPtr n_HttpMethod (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle turns the managed HttpSender.Method peer back into a JNI local
			// reference for the native caller.
			return JNIEnv.ToLocalJniHandle (__this.HttpMethod ());
		}

		static Delegate GetHttpMethodHandler ()
		{
			if (cb_httpMethod == null)
				cb_httpMethod = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_HttpMethod);
			return cb_httpMethod;
		}

		IntPtr id_httpMethod;
		/// <summary>
		/// Reads a value of the nested Java type HttpSender$Method; the $ in the descriptor is the
		/// JNI way of naming a nested class.
		/// </summary>
		public global::Org.Acra.Sender.HttpSender.Method HttpMethod ()
		{
			if (id_httpMethod == IntPtr.Zero)
				id_httpMethod = JNIEnv.GetMethodID (class_ref, "httpMethod", "()Lorg/acra/sender/HttpSender$Method;");
			// GetObject<HttpSender.Method> with TransferLocalRef wraps the returned reference as a
			// managed peer and takes over the local reference.
			return global::Java.Lang.Object.GetObject<global::Org.Acra.Sender.HttpSender.Method> (JNIEnv.CallObjectMethod  (Handle, id_httpMethod), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_includeDropBoxSystemTags;
		static bool n_IncludeDropBoxSystemTags (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IncludeDropBoxSystemTags ();
		}

		static Delegate GetIncludeDropBoxSystemTagsHandler ()
		{
			if (cb_includeDropBoxSystemTags == null)
				cb_includeDropBoxSystemTags = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IncludeDropBoxSystemTags);
			return cb_includeDropBoxSystemTags;
		}

		IntPtr id_includeDropBoxSystemTags;
		/// <summary>
		/// Boolean accessor for includeDropBoxSystemTags, same lookup and call as the other "()Z"
		/// members.
		/// </summary>
		public bool IncludeDropBoxSystemTags ()
		{
			if (id_includeDropBoxSystemTags == IntPtr.Zero)
				id_includeDropBoxSystemTags = JNIEnv.GetMethodID (class_ref, "includeDropBoxSystemTags", "()Z");
			return JNIEnv.CallBooleanMethod  (Handle, id_includeDropBoxSystemTags);
		}

		static Delegate cb_logcatArguments;
		static IntPtr n_LogcatArguments (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.LogcatArguments ());
		}

		static Delegate GetLogcatArgumentsHandler ()
		{
			if (cb_logcatArguments == null)
				cb_logcatArguments = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_LogcatArguments);
			return cb_logcatArguments;
		}

		IntPtr id_logcatArguments;
		/// <summary>
		/// Array accessor for logcatArguments; an element order in the Java array is kept in the
		/// managed array because GetArray copies element by element.
		/// </summary>
		public string[] LogcatArguments ()
		{
			if (id_logcatArguments == IntPtr.Zero)
				id_logcatArguments = JNIEnv.GetMethodID (class_ref, "logcatArguments", "()[Ljava/lang/String;");
			return (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_logcatArguments), JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		static Delegate cb_logcatFilterByPid;
		static bool n_LogcatFilterByPid (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.LogcatFilterByPid ();
		}

		static Delegate GetLogcatFilterByPidHandler ()
		{
			if (cb_logcatFilterByPid == null)
				cb_logcatFilterByPid = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_LogcatFilterByPid);
			return cb_logcatFilterByPid;
		}

		IntPtr id_logcatFilterByPid;
		/// <summary>
		/// Boolean accessor for logcatFilterByPid.
		/// </summary>
		public bool LogcatFilterByPid ()
		{
			if (id_logcatFilterByPid == IntPtr.Zero)
				id_logcatFilterByPid = JNIEnv.GetMethodID (class_ref, "logcatFilterByPid", "()Z");
			return JNIEnv.CallBooleanMethod  (Handle, id_logcatFilterByPid);
		}

		static Delegate cb_mailTo;
		static IntPtr n_MailTo (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.MailTo ());
		}

		static Delegate GetMailToHandler ()
		{
			if (cb_mailTo == null)
				cb_mailTo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_MailTo);
			return cb_mailTo;
		}

		IntPtr id_mailTo;
		/// <summary>
		/// String accessor for mailTo, same shape as FormKey.
		/// </summary>
		public string MailTo ()
		{
			if (id_mailTo == IntPtr.Zero)
				id_mailTo = JNIEnv.GetMethodID (class_ref, "mailTo", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_mailTo), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_maxNumberOfRequestRetries;
		static int n_MaxNumberOfRequestRetries (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MaxNumberOfRequestRetries ();
		}

		static Delegate GetMaxNumberOfRequestRetriesHandler ()
		{
			if (cb_maxNumberOfRequestRetries == null)
				cb_maxNumberOfRequestRetries = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_MaxNumberOfRequestRetries);
			return cb_maxNumberOfRequestRetries;
		}

		IntPtr id_maxNumberOfRequestRetries;
		/// <summary>
		/// Int accessor for maxNumberOfRequestRetries; the value is passed on as stored, with no
		/// check here.
		/// </summary>
		public int MaxNumberOfRequestRetries ()
		{
			if (id_maxNumberOfRequestRetries == IntPtr.Zero)
				id_maxNumberOfRequestRetries = JNIEnv.GetMethodID (class_ref, "maxNumberOfRequestRetries", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_maxNumberOfRequestRetries);
		}

		static Delegate cb_mode;
		/// <summary>
		/// Same object-result callback shape as n_HttpMethod, for a ReportingInteractionMode value.
		/// </summary>
		static IntPtr n_Mode (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			// The managed ReportingInteractionMode peer is converted to a local JNI handle owned
			// by the native caller.
			return JNIEnv.ToLocalJniHandle (__this.Mode ());
		}

		static Delegate GetModeHandler ()
		{
			if (cb_mode == null)
				cb_mode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Mode);
			return cb_mode;
		}

		IntPtr id_mode;
		/// <summary>
		/// Reads a ReportingInteractionMode object; descriptor
		/// "()Lorg/acra/ReportingInteractionMode;" names a top-level class, so no $ appears.
		/// </summary>
		public global::Org.Acra.ReportingInteractionMode Mode ()
		{
			if (id_mode == IntPtr.Zero)
				id_mode = JNIEnv.GetMethodID (class_ref, "mode", "()Lorg/acra/ReportingInteractionMode;");
			// The returned local reference is handed over to GetObject, which wraps it as the
			// managed ReportingInteractionMode.
			return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportingInteractionMode> (JNIEnv.CallObjectMethod  (Handle, id_mode), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_reportType;
		static IntPtr n_ReportType (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed HttpSender.Type peer back to a JNI local handle.
			return JNIEnv.ToLocalJniHandle (__this.ReportType ());
		}

		static Delegate GetReportTypeHandler ()
		{
			if (cb_reportType == null)
				cb_reportType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ReportType);
			return cb_reportType;
		}

		IntPtr id_reportType;
		/// <summary>
		/// Reads the nested HttpSender$Type value, a separate nested type from HttpSender$Method
		/// above.
		/// </summary>
		public global::Org.Acra.Sender.HttpSender.Type ReportType ()
		{
			if (id_reportType == IntPtr.Zero)
				id_reportType = JNIEnv.GetMethodID (class_ref, "reportType", "()Lorg/acra/sender/HttpSender$Type;");
			// Wrapped through GetObject<HttpSender.Type> with TransferLocalRef, like HttpMethod.
			return global::Java.Lang.Object.GetObject<global::Org.Acra.Sender.HttpSender.Type> (JNIEnv.CallObjectMethod  (Handle, id_reportType), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_resDialogCommentPrompt;
		static int n_ResDialogCommentPrompt (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResDialogCommentPrompt ();
		}

		static Delegate GetResDialogCommentPromptHandler ()
		{
			if (cb_resDialogCommentPrompt == null)
				cb_resDialogCommentPrompt = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResDialogCommentPrompt);
			return cb_resDialogCommentPrompt;
		}

		IntPtr id_resDialogCommentPrompt;
		/// <summary>
		/// The resDialog and resNotif accessors are plain int reads; this code passes each int
		/// through without interpreting it.
		/// </summary>
		public int ResDialogCommentPrompt ()
		{
			if (id_resDialogCommentPrompt == IntPtr.Zero)
				id_resDialogCommentPrompt = JNIEnv.GetMethodID (class_ref, "resDialogCommentPrompt", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_resDialogCommentPrompt);
		}

		static Delegate cb_resDialogEmailPrompt;
		static int n_ResDialogEmailPrompt (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResDialogEmailPrompt ();
		}

		static Delegate GetResDialogEmailPromptHandler ()
		{
			if (cb_resDialogEmailPrompt == null)
				cb_resDialogEmailPrompt = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResDialogEmailPrompt);
			return cb_resDialogEmailPrompt;
		}

		IntPtr id_resDialogEmailPrompt;
		public int ResDialogEmailPrompt ()
		{
			if (id_resDialogEmailPrompt == IntPtr.Zero)
				id_resDialogEmailPrompt = JNIEnv.GetMethodID (class_ref, "resDialogEmailPrompt", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_resDialogEmailPrompt);
		}

		static Delegate cb_resDialogIcon;
		static int n_ResDialogIcon (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResDialogIcon ();
		}

		static Delegate GetResDialogIconHandler ()
		{
			if (cb_resDialogIcon == null)
				cb_resDialogIcon = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResDialogIcon);
			return cb_resDialogIcon;
		}

		IntPtr id_resDialogIcon;
		/// <summary>
		/// Int accessor for resDialogIcon.
		/// </summary>
		public int ResDialogIcon ()
		{
			if (id_resDialogIcon == IntPtr.Zero)
				id_resDialogIcon = JNIEnv.GetMethodID (class_ref, "resDialogIcon", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_resDialogIcon);
		}

		static Delegate cb_resDialogOkToast;
		static int n_ResDialogOkToast (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResDialogOkToast ();
		}

		static Delegate GetResDialogOkToastHandler ()
		{
			if (cb_resDialogOkToast == null)
				cb_resDialogOkToast = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResDialogOkToast);
			return cb_resDialogOkToast;
		}

		IntPtr id_resDialogOkToast;
		public int ResDialogOkToast ()
		{
			if (id_resDialogOkToast == IntPtr.Zero)
				id_resDialogOkToast = JNIEnv.GetMethodID (class_ref, "resDialogOkToast", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_resDialogOkToast);
		}

		static Delegate cb_resDialogText;
		static int n_ResDialogText (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResDialogText ();
		}

		static Delegate GetResDialogTextHandler ()
		{
			if (cb_resDialogText == null)
				cb_resDialogText = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResDialogText);
			return cb_resDialogText;
		}

		IntPtr id_resDialogText;
		/// <summary>
		/// Int accessor for resDialogText.
		/// </summary>
		public int ResDialogText ()
		{
			if (id_resDialogText == IntPtr.Zero)
				id_resDialogText = JNIEnv.GetMethodID (class_ref, "resDialogText", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_resDialogText);
		}

		static Delegate cb_resDialogTitle;
		static int n_ResDialogTitle (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResDialogTitle ();
		}

		static Delegate GetResDialogTitleHandler ()
		{
			if (cb_resDialogTitle == null)
				cb_resDialogTitle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResDialogTitle);
			return cb_resDialogTitle;
		}

		IntPtr id_resDialogTitle;
		public int ResDialogTitle ()
		{
			if (id_resDialogTitle == IntPtr.Zero)
				id_resDialogTitle = JNIEnv.GetMethodID (class_ref, "resDialogTitle", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_resDialogTitle);
		}

		static Delegate cb_resNotifIcon;
		static int n_ResNotifIcon (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResNotifIcon ();
		}

		static Delegate GetResNotifIconHandler ()
		{
			if (cb_resNotifIcon == null)
				cb_resNotifIcon = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResNotifIcon);
			return cb_resNotifIcon;
		}

		IntPtr id_resNotifIcon;
		/// <summary>
		/// Int accessor for resNotifIcon.
		/// </summary>
		public int ResNotifIcon ()
		{
			if (id_resNotifIcon == IntPtr.Zero)
				id_resNotifIcon = JNIEnv.GetMethodID (class_ref, "resNotifIcon", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_resNotifIcon);
		}

		static Delegate cb_resNotifText;
		static int n_ResNotifText (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResNotifText ();
		}

		static Delegate GetResNotifTextHandler ()
		{
			if (cb_resNotifText == null)
				cb_resNotifText = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResNotifText);
			return cb_resNotifText;
		}

		IntPtr id_resNotifText;
		public int ResNotifText ()
		{
			if (id_resNotifText == IntPtr.Zero)
				id_resNotifText = JNIEnv.GetMethodID (class_ref, "resNotifText", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_resNotifText);
		}

		static Delegate cb_resNotifTickerText;
		static int n_ResNotifTickerText (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResNotifTickerText ();
		}

		static Delegate GetResNotifTickerTextHandler ()
		{
			if (cb_resNotifTickerText == null)
				cb_resNotifTickerText = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResNotifTickerText);
			return cb_resNotifTickerText;
		}

		IntPtr id_resNotifTickerText;
		/// <summary>
		/// Int accessor for resNotifTickerText.
		/// </summary>
		public int ResNotifTickerText ()
		{
			if (id_resNotifTickerText == IntPtr.Zero)
				id_resNotifTickerText = JNIEnv.GetMethodID (class_ref, "resNotifTickerText", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_resNotifTickerText);
		}

		static Delegate cb_resNotifTitle;
		static int n_ResNotifTitle (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResNotifTitle ();
		}

		static Delegate GetResNotifTitleHandler ()
		{
			if (cb_resNotifTitle == null)
				cb_resNotifTitle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResNotifTitle);
			return cb_resNotifTitle;
		}

		IntPtr id_resNotifTitle;
		public int ResNotifTitle ()
		{
			if (id_resNotifTitle == IntPtr.Zero)
				id_resNotifTitle = JNIEnv.GetMethodID (class_ref, "resNotifTitle", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_resNotifTitle);
		}

		static Delegate cb_resToastText;
		static int n_ResToastText (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResToastText ();
		}

		static Delegate GetResToastTextHandler ()
		{
			if (cb_resToastText == null)
				cb_resToastText = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResToastText);
			return cb_resToastText;
		}

		IntPtr id_resToastText;
		/// <summary>
		/// Int accessor for resToastText, the last of the res-prefixed int members.
		/// </summary>
		public int ResToastText ()
		{
			if (id_resToastText == IntPtr.Zero)
				id_resToastText = JNIEnv.GetMethodID (class_ref, "resToastText", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_resToastText);
		}

		static Delegate cb_sendReportsInDevMode;
		static bool n_SendReportsInDevMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SendReportsInDevMode ();
		}

		static Delegate GetSendReportsInDevModeHandler ()
		{
			if (cb_sendReportsInDevMode == null)
				cb_sendReportsInDevMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_SendReportsInDevMode);
			return cb_sendReportsInDevMode;
		}

		IntPtr id_sendReportsInDevMode;
		/// <summary>
		/// Boolean accessor for sendReportsInDevMode.
		/// </summary>
		public bool SendReportsInDevMode ()
		{
			if (id_sendReportsInDevMode == IntPtr.Zero)
				id_sendReportsInDevMode = JNIEnv.GetMethodID (class_ref, "sendReportsInDevMode", "()Z");
			return JNIEnv.CallBooleanMethod  (Handle, id_sendReportsInDevMode);
		}

		static Delegate cb_sharedPreferencesMode;
		static int n_SharedPreferencesMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SharedPreferencesMode ();
		}

		static Delegate GetSharedPreferencesModeHandler ()
		{
			if (cb_sharedPreferencesMode == null)
				cb_sharedPreferencesMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SharedPreferencesMode);
			return cb_sharedPreferencesMode;
		}

		IntPtr id_sharedPreferencesMode;
		/// <summary>
		/// Int accessor for sharedPreferencesMode; the number is returned as Java stores it.
		/// </summary>
		public int SharedPreferencesMode ()
		{
			if (id_sharedPreferencesMode == IntPtr.Zero)
				id_sharedPreferencesMode = JNIEnv.GetMethodID (class_ref, "sharedPreferencesMode", "()I");
			// Same CallIntMethod path as the other int members; the cached ID is reused after the
			// first call.
			return JNIEnv.CallIntMethod  (Handle, id_sharedPreferencesMode);
		}

		static Delegate cb_sharedPreferencesName;
		static IntPtr n_SharedPreferencesName (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed name into a new Java string for the native caller.
			return JNIEnv.NewString (__this.SharedPreferencesName ());
		}

		static Delegate GetSharedPreferencesNameHandler ()
		{
			if (cb_sharedPreferencesName == null)
				cb_sharedPreferencesName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_SharedPreferencesName);
			return cb_sharedPreferencesName;
		}

		IntPtr id_sharedPreferencesName;
		/// <summary>
		/// String accessor for sharedPreferencesName.
		/// </summary>
		public string SharedPreferencesName ()
		{
			if (id_sharedPreferencesName == IntPtr.Zero)
				id_sharedPreferencesName = JNIEnv.GetMethodID (class_ref, "sharedPreferencesName", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_sharedPreferencesName), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_socketTimeout;
		static int n_SocketTimeout (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SocketTimeout ();
		}

		static Delegate GetSocketTimeoutHandler ()
		{
			if (cb_socketTimeout == null)
				cb_socketTimeout = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SocketTimeout);
			return cb_socketTimeout;
		}

		IntPtr id_socketTimeout;
		/// <summary>
		/// Int accessor for socketTimeout; like ConnectionTimeout it is read fresh from Java on
		/// every call.
		/// </summary>
		public int SocketTimeout ()
		{
			if (id_socketTimeout == IntPtr.Zero)
				id_socketTimeout = JNIEnv.GetMethodID (class_ref, "socketTimeout", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_socketTimeout);
		}

		static Delegate cb_annotationType;
		/// <summary>
		/// Callback for annotationType, a member inherited from the Java annotation interface
		/// rather than declared by ReportsCrashes.
		/// </summary>
		static IntPtr n_AnnotationType (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			// The peer is cast to IAnnotation so the call goes through that interface's member,
			// and the resulting Java.Lang.Class becomes a local JNI handle.
			return JNIEnv.ToLocalJniHandle (((global::Java.Lang.Annotation.IAnnotation)__this).AnnotationType ());
		}

		static Delegate GetAnnotationTypeHandler ()
		{
			if (cb_annotationType == null)
				cb_annotationType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AnnotationType);
			return cb_annotationType;
		}

		IntPtr id_annotationType;
		/// <summary>
		/// Returns the Java Class the object reports as its annotation type; descriptor
		/// "()Ljava/lang/Class;".
		/// </summary>
		public global::Java.Lang.Class AnnotationType ()
		{
			if (id_annotationType == IntPtr.Zero)
				id_annotationType = JNIEnv.GetMethodID (class_ref, "annotationType", "()Ljava/lang/Class;");
			// The Class reference is wrapped as a managed Java.Lang.Class, taking over the local
			// reference.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (JNIEnv.CallObjectMethod  (Handle, id_annotationType), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_equals_Ljava_lang_Object_;
		/// <summary>
		/// The only callback with an argument: native_obj is the object to compare against, so the
		/// delegate shape has a third IntPtr.
		/// </summary>
		static bool n_Equals_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			// The argument is resolved with DoNotTransfer too, since the JNI caller still owns
			// that reference.
			global::Java.Lang.Object obj = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
			// Calls Equals through IAnnotation so the annotation's own equality is used rather
			// than the managed object's default.
			bool __ret = ((global::Java.Lang.Annotation.IAnnotation)__this).Equals (obj);
			return __ret;
		}

		static Delegate GetEquals_Ljava_lang_Object_Handler ()
		{
			if (cb_equals_Ljava_lang_Object_ == null)
				cb_equals_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_Equals_Ljava_lang_Object_);
			return cb_equals_Ljava_lang_Object_;
		}

		IntPtr id_equals_Ljava_lang_Object_;
		/// <summary>
		/// Calls the Java equals method; because the lookup goes through class_ref, the result
		/// follows the concrete class's Java equals, not managed reference equality.
		/// </summary>
		public bool Equals (global::Java.Lang.Object obj)
		{
			if (id_equals_Ljava_lang_Object_ == IntPtr.Zero)
				id_equals_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "equals", "(Ljava/lang/Object;)Z");
			// The argument is wrapped in a JValue so it is passed to Java as an object reference
			// in the argument list.
			bool __ret = JNIEnv.CallBooleanMethod (Handle, id_equals_Ljava_lang_Object_, new JValue (obj));
			return __ret;
		}

		static Delegate cb_hashCode;
		/// <summary>
		/// Callback for hashCode, routed through IAnnotation like Equals.
		/// </summary>
		static int n_GetHashCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			// The int returned by the managed call is passed back as the Java hash code.
			return ((global::Java.Lang.Annotation.IAnnotation)__this).GetHashCode ();
		}

		static Delegate GetGetHashCodeHandler ()
		{
			if (cb_hashCode == null)
				cb_hashCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHashCode);
			return cb_hashCode;
		}

		IntPtr id_hashCode;
		/// <summary>
		/// Calls the Java hashCode method on the wrapped object through a cached ID, the same way
		/// as the other int members.
		/// </summary>
		public int GetHashCode ()
		{
			if (id_hashCode == IntPtr.Zero)
				id_hashCode = JNIEnv.GetMethodID (class_ref, "hashCode", "()I");
			// Uses the "()I" descriptor under the Java name hashCode, which differs from the
			// managed name GetHashCode.
			return JNIEnv.CallIntMethod  (Handle, id_hashCode);
		}

		static Delegate cb_toString;
		/// <summary>
		/// Callback for toString, returning the managed string as a new Java string.
		/// </summary>
		static IntPtr n_ToString (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.Annotation.IReportsCrashes __this = global::Java.Lang.Object.GetObject<global::Org.Acra.Annotation.IReportsCrashes> (native__this, JniHandleOwnership.DoNotTransfer);
			// The cast to IAnnotation selects the interface member before NewString builds the
			// Java string.
			return JNIEnv.NewString (((global::Java.Lang.Annotation.IAnnotation)__this).ToString ());
		}

		static Delegate GetToStringHandler ()
		{
			if (cb_toString == null)
				cb_toString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ToString);
			return cb_toString;
		}

		IntPtr id_toString;
		/// <summary>
		/// Calls the Java toString method and converts its result to a managed string.
		/// </summary>
		public string ToString ()
		{
			if (id_toString == IntPtr.Zero)
				id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
			// TransferLocalRef lets GetString take over the local reference returned by
			// CallObjectMethod.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_toString), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Static reference to the annotation interface's Java class, found by name when the type
		/// is first initialized and shared by every instance; Validate checks handles against it,
		/// while class_ref holds each object's concrete class.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("org/acra/annotation/ReportsCrashes");
	}
}
