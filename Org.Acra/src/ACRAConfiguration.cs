/*
 * Exposes the Java class org/acra/ACRAConfiguration to C# as a peer object whose crash-reporting
 * settings are read and written through JNI. Most Java methods get four parts: a static method-ID
 * field filled on first use, a public wrapper that calls into Java, and a cached delegate with a
 * handler getter that route Java calls back into managed overrides through an n_ callback. The
 * Register attributes link each wrapper to its Java name, signature and handler getter. Each
 * instance wrapper compares GetType() with ThresholdType to choose a virtual or nonvirtual JNI
 * call. All static caches are shared by every instance, and each method-ID lookup goes through
 * class_ref first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Interop;


namespace Org.Acra {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']"
	[global::Android.Runtime.Register ("org/acra/ACRAConfiguration", DoNotGenerateAcw=true)]
	public class ACRAConfiguration : Java.Lang.Object, global::Org.Acra.Annotation.IReportsCrashes {
		/// <summary>
		/// Holds the Java class reference that FindClass stores on first access; zero means the
		/// class has not been resolved yet. The new modifier hides the base member of the same
		/// name, so this type keeps its own cache rather than sharing the base class's.
		/// </summary>
		internal new static IntPtr java_class_handle;
		/// <summary>
		/// FindClass looks the class up only while java_class_handle is still zero and writes the
		/// result back through the ref argument, so later reads return the cached handle. Every
		/// GetMethodID call and the static isNull call use this value.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/acra/ACRAConfiguration", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java class that nonvirtual calls are bound to. When a managed subclass calls a base
		/// wrapper, the JNI call targets this class's method body rather than whatever override the
		/// subclass's own Java class provides.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each wrapper compares this with GetType(): an exact match means the object cannot carry
		/// a managed override, so an ordinary virtual JNI call is safe to use; any derived type
		/// takes the nonvirtual path instead.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ACRAConfiguration); }
		}

		/// <summary>
		/// Wraps a Java object that already exists, such as one returned from a Java call. The
		/// transfer value tells the base class whether to take over and later release the given
		/// reference or leave it owned by the caller.
		/// </summary>
		protected ACRAConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached JNI ID of the one-argument &lt;init&gt; method taking a ReportsCrashes
		/// annotation; zero means it has not been looked up yet.
		/// </summary>
		static IntPtr id_ctor_Lorg_acra_annotation_ReportsCrashes_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/constructor[@name='ACRAConfiguration' and count(parameter)=1 and parameter[1][@type='org.acra.annotation.ReportsCrashes']]"
		[Register (".ctor", "(Lorg/acra/annotation/ReportsCrashes;)V", "")]
		public unsafe ACRAConfiguration (global::Org.Acra.Annotation.IReportsCrashes p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes IntPtr.Zero, so Handle is normally still zero here; a nonzero
			// value means a Java peer was already attached before this body ran, and building a
			// second Java object would leave that peer without its managed partner.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass needs its own Java class so that Java-side virtual calls on the
			// object reach its overrides. CreateInstance builds an instance of the Java type
			// registered for GetType(), using the same constructor signature and passing p0's Java
			// handle as the only argument.
			if (GetType () != typeof (ACRAConfiguration)) {
				SetHandle (JNIEnv.CreateInstance (GetType (), "(Lorg/acra/annotation/ReportsCrashes;)V", new JValue ((IJavaObject) p0)), JniHandleOwnership.TransferLocalRef);
				return;
			}

			// Only the exact ACRAConfiguration type reaches this point, so the constructor ID is
			// looked up against class_ref once and reused by every later instance.
			if (id_ctor_Lorg_acra_annotation_ReportsCrashes_ == IntPtr.Zero)
				id_ctor_Lorg_acra_annotation_ReportsCrashes_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lorg/acra/annotation/ReportsCrashes;)V");
			// NewObject hands back a local reference. TransferLocalRef lets SetHandle take that
			// reference over, so the instance keeps the Java object alive after the current JNI
			// frame ends and the local slot is not left behind.
			SetHandle (JNIEnv.NewObject (class_ref, id_ctor_Lorg_acra_annotation_ReportsCrashes_, new JValue ((IJavaObject) p0)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate handed to Java for getHttpHeaders on managed subclasses. Keeping it in a static
		/// field keeps the delegate reachable for as long as Java may call through the function
		/// pointer it produced.
		/// </summary>
		static Delegate cb_getHttpHeaders;
		/// <summary>
		/// Same role as cb_getHttpHeaders, but for setHttpHeaders(java.util.Map); one delegate
		/// serves every instance because the callback receives the target object as native__this.
		/// </summary>
		static Delegate cb_setHttpHeaders_Ljava_util_Map_;
#pragma warning disable 0169
		/// <summary>
		/// The getter's Register attribute names this method as its handler, so it is looked up by
		/// that name when native methods are bound for a subclass. The delegate is created on the
		/// first request and the cached instance is returned afterwards.
		/// </summary>
		static Delegate GetGetHttpHeadersHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps n_GetHttpHeaders with the runtime's exception
			// marshaling before the delegate is exposed to Java; the Func shape matches the JNI
			// signature of (env, this) returning an object reference.
			if (cb_getHttpHeaders == null)
				cb_getHttpHeaders = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetHttpHeaders);
			return cb_getHttpHeaders;
		}

		/// <summary>
		/// Java reaches this when code calls getHttpHeaders on an object backed by a managed
		/// subclass. It finds the managed peer, reads the possibly overridden HttpHeaders property,
		/// and returns the dictionary as a new local java.util.Map reference.
		/// </summary>
		static IntPtr n_GetHttpHeaders (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this is an argument reference owned by the calling JNI
			// frame; GetObject returns the existing managed peer for that Java object, or a
			// wrapper around it, without releasing the reference.
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle produces a fresh local reference for the return value; the JVM
			// releases it with the rest of the native frame once Java receives it.
			return JavaDictionary<string, string>.ToLocalJniHandle (__this.HttpHeaders);
		}

		/// <summary>
		/// Handler getter named by the HttpHeaders setter's Register attribute; builds the Action
		/// delegate once and then reuses it.
		/// </summary>
		static Delegate GetSetHttpHeaders_Ljava_util_Map_Handler ()
		{
			// The Action shape (env, this, map) with no return value mirrors the JNI signature
			// (Ljava/util/Map;)V.
			if (cb_setHttpHeaders_Ljava_util_Map_ == null)
				cb_setHttpHeaders_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetHttpHeaders_Ljava_util_Map_);
			return cb_setHttpHeaders_Ljava_util_Map_;
		}

		/// <summary>
		/// Java calls this with a java.util.Map argument when setHttpHeaders is invoked on a
		/// subclass-backed object. The map is wrapped as an IDictionary and handed to the managed
		/// property setter, which may be an override.
		/// </summary>
		static void n_SetHttpHeaders_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// FromJniHandle wraps the incoming map without taking ownership, since the argument
			// reference belongs to the Java caller's frame and is released when that frame
			// returns.
			global::System.Collections.Generic.IDictionary<string, string> p0 = JavaDictionary<string, string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);

			// The assignment runs the most-derived managed setter; a subclass that calls
			// base.HttpHeaders from its override reaches the nonvirtual Java path in the wrapper
			// below.
			__this.HttpHeaders = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID of getHttpHeaders; zero until the getter first runs.
		/// </summary>
		static IntPtr id_getHttpHeaders;
		/// <summary>
		/// Cached JNI ID of setHttpHeaders; looked up independently of the getter's ID, so either
		/// accessor can run first.
		/// </summary>
		static IntPtr id_setHttpHeaders_Ljava_util_Map_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='getHttpHeaders' and count(parameter)=0]"
		public virtual global::System.Collections.Generic.IDictionary<string, string> HttpHeaders {
			// getHttpHeaders returns a java.util.Map, which this property exposes as
			// IDictionary<string,string> through JavaDictionary wrapping.
			[Register ("getHttpHeaders", "()Ljava/util/Map;", "GetGetHttpHeadersHandler")]
			get {
				// Method IDs for a loaded class stay valid, so one lookup is cached and reused by
				// all instances.
				if (id_getHttpHeaders == IntPtr.Zero)
					id_getHttpHeaders = JNIEnv.GetMethodID (class_ref, "getHttpHeaders", "()Ljava/util/Map;");
				// Example: a subclass that overrides HttpHeaders and reads base.HttpHeaders has a
				// GetType() different from ThresholdType, so the nonvirtual call runs
				// ACRAConfiguration's own Java getHttpHeaders instead of dispatching back into the
				// override and recursing. The returned local reference is handed to FromJniHandle
				// with TransferLocalRef, which takes it over.
				if (GetType () == ThresholdType)
					return JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getHttpHeaders), JniHandleOwnership.TransferLocalRef);
				else
					return JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getHttpHeaders), JniHandleOwnership.TransferLocalRef);
			}
			// setHttpHeaders takes a java.util.Map; the setter shares the getter's threshold rule
			// for choosing a virtual or nonvirtual call.
			[Register ("setHttpHeaders", "(Ljava/util/Map;)V", "GetSetHttpHeaders_Ljava_util_Map_Handler")]
			set {
				// The setter's method ID is fetched on first assignment and cached.
				if (id_setHttpHeaders_Ljava_util_Map_ == IntPtr.Zero)
					id_setHttpHeaders_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "setHttpHeaders", "(Ljava/util/Map;)V");
				IntPtr native_p0 = JavaDictionary<string, string>.ToLocalJniHandle (value);
				// The dictionary is turned into an interoperable Java collection before being
				// passed as the Map argument; the branch then chooses virtual or nonvirtual
				// dispatch exactly as the getter does.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setHttpHeaders_Ljava_util_Map_, new JValue (value.ToInteroperableCollection<string,string> ()));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setHttpHeaders_Ljava_util_Map_, new JValue (value.ToInteroperableCollection<string,string> ()));
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java-side calls to additionalDropBoxTags on managed subclasses; the
		/// static field keeps it alive.
		/// </summary>
		static Delegate cb_additionalDropBoxTags;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter named in AdditionalDropBoxTags' Register attribute; creates the delegate
		/// on first request and returns the same one afterwards.
		/// </summary>
		static Delegate GetAdditionalDropBoxTagsHandler ()
		{
			if (cb_additionalDropBoxTags == null)
				cb_additionalDropBoxTags = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AdditionalDropBoxTags);
			return cb_additionalDropBoxTags;
		}

		/// <summary>
		/// Called from Java when additionalDropBoxTags runs on a subclass-backed object; it
		/// forwards to the managed method, which may be overridden, and returns the result as a
		/// Java String[].
		/// </summary>
		static IntPtr n_AdditionalDropBoxTags (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// NewArray builds a new Java String[] from the managed array and returns a local
			// reference that the JVM releases when the native frame returns.
			return JNIEnv.NewArray (__this.AdditionalDropBoxTags ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID of additionalDropBoxTags, signature ()[Ljava/lang/String;; zero until the
		/// first call.
		/// </summary>
		static IntPtr id_additionalDropBoxTags;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='additionalDropBoxTags' and count(parameter)=0]"
		[Register ("additionalDropBoxTags", "()[Ljava/lang/String;", "GetAdditionalDropBoxTagsHandler")]
		public virtual unsafe string[] AdditionalDropBoxTags ()
		{
			// The ID is looked up once against class_ref and shared across all instances.
			if (id_additionalDropBoxTags == IntPtr.Zero)
				id_additionalDropBoxTags = JNIEnv.GetMethodID (class_ref, "additionalDropBoxTags", "()[Ljava/lang/String;");
			// The JNI result is a Java String[] local reference; GetArray builds a managed
			// string[] from it and, with TransferLocalRef, takes over and releases that reference.
			// A derived type uses the nonvirtual call so a base call from an override does not
			// loop back into itself.
			if (GetType () == ThresholdType)
				return (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_additionalDropBoxTags), JniHandleOwnership.TransferLocalRef, typeof (string));
			else
				return (string[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_additionalDropBoxTags), JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		/// <summary>
		/// Delegate cache for the additionalSharedPreferences callback; storing it statically keeps
		/// it reachable while Java holds its function pointer.
		/// </summary>
		static Delegate cb_additionalSharedPreferences;
#pragma warning disable 0169
		/// <summary>
		/// Looked up by name through the Register attribute when a subclass's native methods are
		/// bound; builds the delegate lazily.
		/// </summary>
		static Delegate GetAdditionalSharedPreferencesHandler ()
		{
			if (cb_additionalSharedPreferences == null)
				cb_additionalSharedPreferences = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AdditionalSharedPreferences);
			return cb_additionalSharedPreferences;
		}

		/// <summary>
		/// Java-to-managed path for additionalSharedPreferences: resolves the managed peer, calls
		/// the possibly overridden method and converts its string[] back to a Java array.
		/// </summary>
		static IntPtr n_AdditionalSharedPreferences (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// The new Java String[] is returned as a local reference; the managed array it was
			// built from is left as it is.
			return JNIEnv.NewArray (__this.AdditionalSharedPreferences ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for additionalSharedPreferences; shares the ()[Ljava/lang/String; shape
		/// with the other string-array getters.
		/// </summary>
		static IntPtr id_additionalSharedPreferences;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='additionalSharedPreferences' and count(parameter)=0]"
		[Register ("additionalSharedPreferences", "()[Ljava/lang/String;", "GetAdditionalSharedPreferencesHandler")]
		public virtual unsafe string[] AdditionalSharedPreferences ()
		{
			// Lazy lookup: the first call pays for GetMethodID, later calls reuse the stored ID.
			if (id_additionalSharedPreferences == IntPtr.Zero)
				id_additionalSharedPreferences = JNIEnv.GetMethodID (class_ref, "additionalSharedPreferences", "()[Ljava/lang/String;");
			// Same threshold rule as the other getters; the Java String[] result becomes a managed
			// string[] through GetArray, with the local reference released by TransferLocalRef.
			if (GetType () == ThresholdType)
				return (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_additionalSharedPreferences), JniHandleOwnership.TransferLocalRef, typeof (string));
			else
				return (string[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_additionalSharedPreferences), JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		/// <summary>
		/// Delegate cache for annotationType callbacks from Java; one delegate serves all
		/// instances.
		/// </summary>
		static Delegate cb_annotationType;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for annotationType; the delegate is created on first use and reused.
		/// </summary>
		static Delegate GetAnnotationTypeHandler ()
		{
			if (cb_annotationType == null)
				cb_annotationType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AnnotationType);
			return cb_annotationType;
		}

		/// <summary>
		/// Returns the managed AnnotationType() result to Java; ToLocalJniHandle gives the returned
		/// Java.Lang.Class wrapper's object a new local reference so the caller receives its own
		/// handle.
		/// </summary>
		static IntPtr n_AnnotationType (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle( __this.AnnotationType ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID of annotationType, which returns java.lang.Class.
		/// </summary>
		static IntPtr id_annotationType;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='annotationType' and count(parameter)=0]"
		[Register ("annotationType", "()Ljava/lang/Class;", "GetAnnotationTypeHandler")]
		public virtual global::Java.Lang.Class AnnotationType ()
		{
			// The method ID is resolved against class_ref once, before the first dispatch.
			if (id_annotationType == IntPtr.Zero)
				id_annotationType = JNIEnv.GetMethodID (class_ref, "annotationType", "()Ljava/lang/Class;");
			// The Class object comes back as a local reference; GetObject wraps it as
			// Java.Lang.Class, and TransferLocalRef means the wrapper takes over and releases that
			// reference rather than leaving it in the frame.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (JNIEnv.CallObjectMethod  (Handle, id_annotationType), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_annotationType), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for applicationLogFile; kept static so Java can keep calling through it.
		/// </summary>
		static Delegate cb_applicationLogFile;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter named by ApplicationLogFile's Register attribute; builds the Func(env,
		/// this) → string reference delegate once.
		/// </summary>
		static Delegate GetApplicationLogFileHandler ()
		{
			if (cb_applicationLogFile == null)
				cb_applicationLogFile = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ApplicationLogFile);
			return cb_applicationLogFile;
		}

		/// <summary>
		/// Java calls this for applicationLogFile on a subclass-backed object; the managed string
		/// result is converted into a new Java string.
		/// </summary>
		static IntPtr n_ApplicationLogFile (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// NewString creates a java.lang.String local reference from the managed value; the JVM
			// frees it after the native call returns.
			return JNIEnv.NewString (__this.ApplicationLogFile ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for applicationLogFile, signature ()Ljava/lang/String;.
		/// </summary>
		static IntPtr id_applicationLogFile;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='applicationLogFile' and count(parameter)=0]"
		[Register ("applicationLogFile", "()Ljava/lang/String;", "GetApplicationLogFileHandler")]
		public virtual global::System.String ApplicationLogFile ()
		{
			// Lookup happens once per process, not once per instance, because the ID field is
			// static.
			if (id_applicationLogFile == IntPtr.Zero)
				id_applicationLogFile = JNIEnv.GetMethodID (class_ref, "applicationLogFile", "()Ljava/lang/String;");
			// GetString converts the returned jstring into a managed string and releases the local
			// reference because of TransferLocalRef; a subclass takes the nonvirtual branch.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_applicationLogFile), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_applicationLogFile), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for applicationLogFileLines; the Func returns int because the Java method
		/// returns a primitive jint.
		/// </summary>
		static Delegate cb_applicationLogFileLines;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for the int-returning applicationLogFileLines callback, created on demand
		/// and cached.
		/// </summary>
		static Delegate GetApplicationLogFileLinesHandler ()
		{
			if (cb_applicationLogFileLines == null)
				cb_applicationLogFileLines = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ApplicationLogFileLines);
			return cb_applicationLogFileLines;
		}

		/// <summary>
		/// Called from Java; the managed int result is returned as-is, since a primitive needs no
		/// reference handling or conversion.
		/// </summary>
		static int n_ApplicationLogFileLines (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ApplicationLogFileLines ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID of applicationLogFileLines, signature ()I.
		/// </summary>
		static IntPtr id_applicationLogFileLines;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='applicationLogFileLines' and count(parameter)=0]"
		[Register ("applicationLogFileLines", "()I", "GetApplicationLogFileLinesHandler")]
		public virtual unsafe int ApplicationLogFileLines ()
		{
			// The ID is filled on first call and reused afterwards.
			if (id_applicationLogFileLines == IntPtr.Zero)
				id_applicationLogFileLines = JNIEnv.GetMethodID (class_ref, "applicationLogFileLines", "()I");
			// CallIntMethod returns the Java int directly as a C# int, so no reference is created
			// and nothing needs releasing; subclasses use CallNonvirtualIntMethod against
			// ThresholdClass.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_applicationLogFileLines);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_applicationLogFileLines);
		}

		/// <summary>
		/// Delegate cache for connectionTimeout, which Java reads as a primitive int.
		/// </summary>
		static Delegate cb_connectionTimeout;
#pragma warning disable 0169
		/// <summary>
		/// Builds the connectionTimeout callback delegate once; the Register attribute on
		/// ConnectionTimeout names this getter.
		/// </summary>
		static Delegate GetConnectionTimeoutHandler ()
		{
			if (cb_connectionTimeout == null)
				cb_connectionTimeout = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ConnectionTimeout);
			return cb_connectionTimeout;
		}

		/// <summary>
		/// Java-side connectionTimeout calls on a subclass-backed object land here and return the
		/// managed override's int unchanged.
		/// </summary>
		static int n_ConnectionTimeout (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ConnectionTimeout ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for connectionTimeout; the matching setter takes a java.lang.Integer while
		/// this getter returns a primitive int, so the two use different JNI signatures.
		/// </summary>
		static IntPtr id_connectionTimeout;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='connectionTimeout' and count(parameter)=0]"
		[Register ("connectionTimeout", "()I", "GetConnectionTimeoutHandler")]
		public virtual unsafe int ConnectionTimeout ()
		{
			// First call looks the ID up; later calls skip GetMethodID.
			if (id_connectionTimeout == IntPtr.Zero)
				id_connectionTimeout = JNIEnv.GetMethodID (class_ref, "connectionTimeout", "()I");
			// Virtual call for an exact ACRAConfiguration, nonvirtual for a subclass; the int
			// arrives with no conversion.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_connectionTimeout);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_connectionTimeout);
		}

		/// <summary>
		/// Delegate cache for customReportContent, whose Java return type is an array of
		/// ReportField objects.
		/// </summary>
		static Delegate cb_customReportContent;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for CustomReportContent; lazily creates the Func delegate and keeps it in
		/// the static field.
		/// </summary>
		static Delegate GetCustomReportContentHandler ()
		{
			if (cb_customReportContent == null)
				cb_customReportContent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_CustomReportContent);
			return cb_customReportContent;
		}

		/// <summary>
		/// Converts the managed ReportField[] from the possibly overridden method into a new Java
		/// array and returns it as a local reference.
		/// </summary>
		static IntPtr n_CustomReportContent (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.CustomReportContent ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID of customReportContent, signature ()[Lorg/acra/ReportField;.
		/// </summary>
		static IntPtr id_customReportContent;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='customReportContent' and count(parameter)=0]"
		[Register ("customReportContent", "()[Lorg/acra/ReportField;", "GetCustomReportContentHandler")]
		public virtual unsafe global::Org.Acra.ReportField[] CustomReportContent ()
		{
			// The ID is resolved once against class_ref.
			if (id_customReportContent == IntPtr.Zero)
				id_customReportContent = JNIEnv.GetMethodID (class_ref, "customReportContent", "()[Lorg/acra/ReportField;");
			// GetArray with typeof(ReportField) wraps each element of the returned Java array as a
			// managed ReportField; TransferLocalRef means the array's local reference is released
			// after the conversion.
			if (GetType () == ThresholdType)
				return (global::Org.Acra.ReportField[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_customReportContent), JniHandleOwnership.TransferLocalRef, typeof (global::Org.Acra.ReportField));
			else
				return (global::Org.Acra.ReportField[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_customReportContent), JniHandleOwnership.TransferLocalRef, typeof (global::Org.Acra.ReportField));
		}

		/// <summary>
		/// Delegate cache for deleteOldUnsentReportsOnApplicationStart callbacks from Java.
		/// </summary>
		static Delegate cb_deleteOldUnsentReportsOnApplicationStart;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter named in the Register attribute; the Func returns bool to match the ()Z
		/// signature.
		/// </summary>
		static Delegate GetDeleteOldUnsentReportsOnApplicationStartHandler ()
		{
			if (cb_deleteOldUnsentReportsOnApplicationStart == null)
				cb_deleteOldUnsentReportsOnApplicationStart = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_DeleteOldUnsentReportsOnApplicationStart);
			return cb_deleteOldUnsentReportsOnApplicationStart;
		}

		/// <summary>
		/// Called from Java; returns the managed override's bool, which JNI carries as a jboolean.
		/// </summary>
		static bool n_DeleteOldUnsentReportsOnApplicationStart (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DeleteOldUnsentReportsOnApplicationStart ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for deleteOldUnsentReportsOnApplicationStart.
		/// </summary>
		static IntPtr id_deleteOldUnsentReportsOnApplicationStart;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='deleteOldUnsentReportsOnApplicationStart' and count(parameter)=0]"
		[Register ("deleteOldUnsentReportsOnApplicationStart", "()Z", "GetDeleteOldUnsentReportsOnApplicationStartHandler")]
		public virtual unsafe bool DeleteOldUnsentReportsOnApplicationStart ()
		{
			// Looked up on the first call only.
			if (id_deleteOldUnsentReportsOnApplicationStart == IntPtr.Zero)
				id_deleteOldUnsentReportsOnApplicationStart = JNIEnv.GetMethodID (class_ref, "deleteOldUnsentReportsOnApplicationStart", "()Z");
			// CallBooleanMethod returns the primitive flag directly; the subclass branch calls the
			// Java body nonvirtually so that base calls from an override do not recurse.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_deleteOldUnsentReportsOnApplicationStart);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_deleteOldUnsentReportsOnApplicationStart);
		}

		/// <summary>
		/// Delegate cache for deleteUnapprovedReportsOnApplicationStart, a boolean getter.
		/// </summary>
		static Delegate cb_deleteUnapprovedReportsOnApplicationStart;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once and reuses it whenever the handler is requested by name.
		/// </summary>
		static Delegate GetDeleteUnapprovedReportsOnApplicationStartHandler ()
		{
			if (cb_deleteUnapprovedReportsOnApplicationStart == null)
				cb_deleteUnapprovedReportsOnApplicationStart = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_DeleteUnapprovedReportsOnApplicationStart);
			return cb_deleteUnapprovedReportsOnApplicationStart;
		}

		/// <summary>
		/// Routes a Java call on a subclass-backed object to the managed
		/// DeleteUnapprovedReportsOnApplicationStart and returns its bool.
		/// </summary>
		static bool n_DeleteUnapprovedReportsOnApplicationStart (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DeleteUnapprovedReportsOnApplicationStart ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for deleteUnapprovedReportsOnApplicationStart, signature ()Z.
		/// </summary>
		static IntPtr id_deleteUnapprovedReportsOnApplicationStart;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='deleteUnapprovedReportsOnApplicationStart' and count(parameter)=0]"
		[Register ("deleteUnapprovedReportsOnApplicationStart", "()Z", "GetDeleteUnapprovedReportsOnApplicationStartHandler")]
		public virtual unsafe bool DeleteUnapprovedReportsOnApplicationStart ()
		{
			// Lazy, once-only lookup shared across instances.
			if (id_deleteUnapprovedReportsOnApplicationStart == IntPtr.Zero)
				id_deleteUnapprovedReportsOnApplicationStart = JNIEnv.GetMethodID (class_ref, "deleteUnapprovedReportsOnApplicationStart", "()Z");
			// Same threshold split as every other getter; the bool result needs no release because
			// it is not a reference.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_deleteUnapprovedReportsOnApplicationStart);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_deleteUnapprovedReportsOnApplicationStart);
		}

		/// <summary>
		/// Delegate cache for the disableSSLCertValidation callback.
		/// </summary>
		static Delegate cb_disableSSLCertValidation;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for DisableSSLCertValidation; the delegate shape (env, this) → bool
		/// matches ()Z.
		/// </summary>
		static Delegate GetDisableSSLCertValidationHandler ()
		{
			if (cb_disableSSLCertValidation == null)
				cb_disableSSLCertValidation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_DisableSSLCertValidation);
			return cb_disableSSLCertValidation;
		}

		/// <summary>
		/// Called by Java; returns whatever the managed implementation reports for
		/// disableSSLCertValidation.
		/// </summary>
		static bool n_DisableSSLCertValidation (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DisableSSLCertValidation ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for disableSSLCertValidation; its setter takes a primitive boolean, unlike
		/// most flag setters here, which take java.lang.Boolean.
		/// </summary>
		static IntPtr id_disableSSLCertValidation;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='disableSSLCertValidation' and count(parameter)=0]"
		[Register ("disableSSLCertValidation", "()Z", "GetDisableSSLCertValidationHandler")]
		public virtual unsafe bool DisableSSLCertValidation ()
		{
			// The ID is fetched on the first read.
			if (id_disableSSLCertValidation == IntPtr.Zero)
				id_disableSSLCertValidation = JNIEnv.GetMethodID (class_ref, "disableSSLCertValidation", "()Z");
			// An exact ACRAConfiguration uses virtual dispatch; a subclass calls the Java body
			// nonvirtually through ThresholdClass.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_disableSSLCertValidation);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_disableSSLCertValidation);
		}

		/// <summary>
		/// Delegate cache for dropboxCollectionMinutes, an int getter.
		/// </summary>
		static Delegate cb_dropboxCollectionMinutes;
#pragma warning disable 0169
		/// <summary>
		/// Builds the Func(env, this) → int delegate for dropboxCollectionMinutes on first request.
		/// </summary>
		static Delegate GetDropboxCollectionMinutesHandler ()
		{
			if (cb_dropboxCollectionMinutes == null)
				cb_dropboxCollectionMinutes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_DropboxCollectionMinutes);
			return cb_dropboxCollectionMinutes;
		}

		/// <summary>
		/// Returns the managed int from the possibly overridden DropboxCollectionMinutes to the
		/// Java caller unchanged.
		/// </summary>
		static int n_DropboxCollectionMinutes (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DropboxCollectionMinutes ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for dropboxCollectionMinutes; the setter with the same base name takes
		/// java.lang.Integer.
		/// </summary>
		static IntPtr id_dropboxCollectionMinutes;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='dropboxCollectionMinutes' and count(parameter)=0]"
		[Register ("dropboxCollectionMinutes", "()I", "GetDropboxCollectionMinutesHandler")]
		public virtual unsafe int DropboxCollectionMinutes ()
		{
			// Lookup occurs once; subsequent calls go straight to dispatch.
			if (id_dropboxCollectionMinutes == IntPtr.Zero)
				id_dropboxCollectionMinutes = JNIEnv.GetMethodID (class_ref, "dropboxCollectionMinutes", "()I");
			// CallIntMethod or CallNonvirtualIntMethod returns the raw int; there is no local
			// reference to clean up.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_dropboxCollectionMinutes);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_dropboxCollectionMinutes);
		}

		/// <summary>
		/// Delegate cache for excludeMatchingSettingsKeys, which returns a Java String[].
		/// </summary>
		static Delegate cb_excludeMatchingSettingsKeys;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for ExcludeMatchingSettingsKeys; created lazily, then reused.
		/// </summary>
		static Delegate GetExcludeMatchingSettingsKeysHandler ()
		{
			if (cb_excludeMatchingSettingsKeys == null)
				cb_excludeMatchingSettingsKeys = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ExcludeMatchingSettingsKeys);
			return cb_excludeMatchingSettingsKeys;
		}

		/// <summary>
		/// Converts the managed override's string[] into a new Java String[] local reference for
		/// the Java caller.
		/// </summary>
		static IntPtr n_ExcludeMatchingSettingsKeys (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.ExcludeMatchingSettingsKeys ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for excludeMatchingSettingsKeys.
		/// </summary>
		static IntPtr id_excludeMatchingSettingsKeys;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='excludeMatchingSettingsKeys' and count(parameter)=0]"
		[Register ("excludeMatchingSettingsKeys", "()[Ljava/lang/String;", "GetExcludeMatchingSettingsKeysHandler")]
		public virtual unsafe string[] ExcludeMatchingSettingsKeys ()
		{
			// Resolved on first call against class_ref.
			if (id_excludeMatchingSettingsKeys == IntPtr.Zero)
				id_excludeMatchingSettingsKeys = JNIEnv.GetMethodID (class_ref, "excludeMatchingSettingsKeys", "()[Ljava/lang/String;");
			// The Java String[] result becomes a managed string[] through GetArray;
			// TransferLocalRef releases the Java array reference once it has been read.
			if (GetType () == ThresholdType)
				return (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_excludeMatchingSettingsKeys), JniHandleOwnership.TransferLocalRef, typeof (string));
			else
				return (string[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_excludeMatchingSettingsKeys), JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		/// <summary>
		/// Delegate cache for excludeMatchingSharedPreferencesKeys callbacks.
		/// </summary>
		static Delegate cb_excludeMatchingSharedPreferencesKeys;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds and then reuses the delegate for ExcludeMatchingSharedPreferencesKeys.
		/// </summary>
		static Delegate GetExcludeMatchingSharedPreferencesKeysHandler ()
		{
			if (cb_excludeMatchingSharedPreferencesKeys == null)
				cb_excludeMatchingSharedPreferencesKeys = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ExcludeMatchingSharedPreferencesKeys);
			return cb_excludeMatchingSharedPreferencesKeys;
		}

		/// <summary>
		/// Java-to-managed path: finds the peer, calls the possibly overridden method and returns
		/// its array as a new Java String[].
		/// </summary>
		static IntPtr n_ExcludeMatchingSharedPreferencesKeys (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.ExcludeMatchingSharedPreferencesKeys ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for excludeMatchingSharedPreferencesKeys, signature ()[Ljava/lang/String;.
		/// </summary>
		static IntPtr id_excludeMatchingSharedPreferencesKeys;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='excludeMatchingSharedPreferencesKeys' and count(parameter)=0]"
		[Register ("excludeMatchingSharedPreferencesKeys", "()[Ljava/lang/String;", "GetExcludeMatchingSharedPreferencesKeysHandler")]
		public virtual unsafe string[] ExcludeMatchingSharedPreferencesKeys ()
		{
			// One-time ID lookup shared by all instances.
			if (id_excludeMatchingSharedPreferencesKeys == IntPtr.Zero)
				id_excludeMatchingSharedPreferencesKeys = JNIEnv.GetMethodID (class_ref, "excludeMatchingSharedPreferencesKeys", "()[Ljava/lang/String;");
			// Dispatch follows the threshold rule; the returned array reference is converted and
			// then released.
			if (GetType () == ThresholdType)
				return (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_excludeMatchingSharedPreferencesKeys), JniHandleOwnership.TransferLocalRef, typeof (string));
			else
				return (string[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_excludeMatchingSharedPreferencesKeys), JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		/// <summary>
		/// Delegate cache for forceCloseDialogAfterToast, a boolean getter.
		/// </summary>
		static Delegate cb_forceCloseDialogAfterToast;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter named in ForceCloseDialogAfterToast's Register attribute.
		/// </summary>
		static Delegate GetForceCloseDialogAfterToastHandler ()
		{
			if (cb_forceCloseDialogAfterToast == null)
				cb_forceCloseDialogAfterToast = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_ForceCloseDialogAfterToast);
			return cb_forceCloseDialogAfterToast;
		}

		/// <summary>
		/// Called from Java; returns the managed bool for forceCloseDialogAfterToast.
		/// </summary>
		static bool n_ForceCloseDialogAfterToast (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ForceCloseDialogAfterToast ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for forceCloseDialogAfterToast; its setter takes a boxed
		/// java.lang.Boolean.
		/// </summary>
		static IntPtr id_forceCloseDialogAfterToast;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='forceCloseDialogAfterToast' and count(parameter)=0]"
		[Register ("forceCloseDialogAfterToast", "()Z", "GetForceCloseDialogAfterToastHandler")]
		public virtual unsafe bool ForceCloseDialogAfterToast ()
		{
			// The ID is looked up on the first read and stored.
			if (id_forceCloseDialogAfterToast == IntPtr.Zero)
				id_forceCloseDialogAfterToast = JNIEnv.GetMethodID (class_ref, "forceCloseDialogAfterToast", "()Z");
			// Primitive bool result; a subclass uses the nonvirtual variant so an override calling
			// the base wrapper reaches the Java body.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_forceCloseDialogAfterToast);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_forceCloseDialogAfterToast);
		}

		/// <summary>
		/// Delegate cache for the formKey string getter.
		/// </summary>
		static Delegate cb_formKey;
#pragma warning disable 0169
		/// <summary>
		/// Builds the formKey delegate once for registration by name.
		/// </summary>
		static Delegate GetFormKeyHandler ()
		{
			if (cb_formKey == null)
				cb_formKey = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_FormKey);
			return cb_formKey;
		}

		/// <summary>
		/// Returns the managed FormKey() result to Java as a newly created java.lang.String.
		/// </summary>
		static IntPtr n_FormKey (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.FormKey ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for formKey, signature ()Ljava/lang/String;.
		/// </summary>
		static IntPtr id_formKey;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='formKey' and count(parameter)=0]"
		[Register ("formKey", "()Ljava/lang/String;", "GetFormKeyHandler")]
		public virtual global::System.String FormKey ()
		{
			// Lookup runs once per process.
			if (id_formKey == IntPtr.Zero)
				id_formKey = JNIEnv.GetMethodID (class_ref, "formKey", "()Ljava/lang/String;");
			// GetString copies the Java string into a managed string and, with TransferLocalRef,
			// releases the local reference.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_formKey), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_formKey), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the formUri string getter.
		/// </summary>
		static Delegate cb_formUri;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for FormUri; the cached delegate is reused on later requests.
		/// </summary>
		static Delegate GetFormUriHandler ()
		{
			if (cb_formUri == null)
				cb_formUri = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_FormUri);
			return cb_formUri;
		}

		/// <summary>
		/// Java calls this for formUri on a subclass-backed object; the managed string is wrapped
		/// into a new Java string.
		/// </summary>
		static IntPtr n_FormUri (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.FormUri ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for formUri.
		/// </summary>
		static IntPtr id_formUri;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='formUri' and count(parameter)=0]"
		[Register ("formUri", "()Ljava/lang/String;", "GetFormUriHandler")]
		public virtual global::System.String FormUri ()
		{
			// Resolved lazily against class_ref.
			if (id_formUri == IntPtr.Zero)
				id_formUri = JNIEnv.GetMethodID (class_ref, "formUri", "()Ljava/lang/String;");
			// Threshold dispatch followed by GetString conversion; the JNI local reference does
			// not outlive this call.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_formUri), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_formUri), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for formUriBasicAuthLogin.
		/// </summary>
		static Delegate cb_formUriBasicAuthLogin;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the formUriBasicAuthLogin delegate and returns the cached one afterwards.
		/// </summary>
		static Delegate GetFormUriBasicAuthLoginHandler ()
		{
			if (cb_formUriBasicAuthLogin == null)
				cb_formUriBasicAuthLogin = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_FormUriBasicAuthLogin);
			return cb_formUriBasicAuthLogin;
		}

		/// <summary>
		/// Forwards a Java call to the managed FormUriBasicAuthLogin and returns its string as a
		/// new Java string.
		/// </summary>
		static IntPtr n_FormUriBasicAuthLogin (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.FormUriBasicAuthLogin ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for formUriBasicAuthLogin.
		/// </summary>
		static IntPtr id_formUriBasicAuthLogin;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='formUriBasicAuthLogin' and count(parameter)=0]"
		[Register ("formUriBasicAuthLogin", "()Ljava/lang/String;", "GetFormUriBasicAuthLoginHandler")]
		public virtual global::System.String FormUriBasicAuthLogin ()
		{
			// The first call fills the ID; later calls reuse it.
			if (id_formUriBasicAuthLogin == IntPtr.Zero)
				id_formUriBasicAuthLogin = JNIEnv.GetMethodID (class_ref, "formUriBasicAuthLogin", "()Ljava/lang/String;");
			// Same string-getter pattern: virtual or nonvirtual call, then GetString with
			// TransferLocalRef.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_formUriBasicAuthLogin), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_formUriBasicAuthLogin), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for formUriBasicAuthPassword.
		/// </summary>
		static Delegate cb_formUriBasicAuthPassword;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for FormUriBasicAuthPassword, named in its Register attribute.
		/// </summary>
		static Delegate GetFormUriBasicAuthPasswordHandler ()
		{
			if (cb_formUriBasicAuthPassword == null)
				cb_formUriBasicAuthPassword = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_FormUriBasicAuthPassword);
			return cb_formUriBasicAuthPassword;
		}

		/// <summary>
		/// Converts the managed override's result for formUriBasicAuthPassword into a Java string
		/// for the caller.
		/// </summary>
		static IntPtr n_FormUriBasicAuthPassword (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.FormUriBasicAuthPassword ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for formUriBasicAuthPassword.
		/// </summary>
		static IntPtr id_formUriBasicAuthPassword;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='formUriBasicAuthPassword' and count(parameter)=0]"
		[Register ("formUriBasicAuthPassword", "()Ljava/lang/String;", "GetFormUriBasicAuthPasswordHandler")]
		public virtual global::System.String FormUriBasicAuthPassword ()
		{
			// One lookup, shared across instances.
			if (id_formUriBasicAuthPassword == IntPtr.Zero)
				id_formUriBasicAuthPassword = JNIEnv.GetMethodID (class_ref, "formUriBasicAuthPassword", "()Ljava/lang/String;");
			// A subclass reaches the Java implementation nonvirtually; the returned jstring is
			// copied into a managed string and released.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_formUriBasicAuthPassword), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_formUriBasicAuthPassword), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for googleFormUrlFormat.
		/// </summary>
		static Delegate cb_googleFormUrlFormat;
#pragma warning disable 0169
		/// <summary>
		/// Builds the googleFormUrlFormat delegate on first request.
		/// </summary>
		static Delegate GetGoogleFormUrlFormatHandler ()
		{
			if (cb_googleFormUrlFormat == null)
				cb_googleFormUrlFormat = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GoogleFormUrlFormat);
			return cb_googleFormUrlFormat;
		}

		/// <summary>
		/// Java-to-managed path for googleFormUrlFormat; the string result is wrapped in a new
		/// local java.lang.String.
		/// </summary>
		static IntPtr n_GoogleFormUrlFormat (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GoogleFormUrlFormat ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for googleFormUrlFormat.
		/// </summary>
		static IntPtr id_googleFormUrlFormat;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='googleFormUrlFormat' and count(parameter)=0]"
		[Register ("googleFormUrlFormat", "()Ljava/lang/String;", "GetGoogleFormUrlFormatHandler")]
		public virtual global::System.String GoogleFormUrlFormat ()
		{
			// Lazy method-ID lookup.
			if (id_googleFormUrlFormat == IntPtr.Zero)
				id_googleFormUrlFormat = JNIEnv.GetMethodID (class_ref, "googleFormUrlFormat", "()Ljava/lang/String;");
			// The threshold rule chooses the call; GetString takes over the returned local
			// reference.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_googleFormUrlFormat), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_googleFormUrlFormat), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for httpMethod, which returns an HttpSender$Method object rather than a
		/// primitive.
		/// </summary>
		static Delegate cb_httpMethod;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for HttpMethod; creates and then reuses the delegate.
		/// </summary>
		static Delegate GetHttpMethodHandler ()
		{
			if (cb_httpMethod == null)
				cb_httpMethod = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_HttpMethod);
			return cb_httpMethod;
		}

		/// <summary>
		/// Called by Java; returns the managed HttpMethod() result as a new local reference to its
		/// Java object.
		/// </summary>
		static IntPtr n_HttpMethod (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle creates a local reference for the object's Java handle so the Java
			// caller receives a reference it can use after this method returns.
			return JNIEnv.ToLocalJniHandle( __this.HttpMethod ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID of httpMethod, signature ()Lorg/acra/sender/HttpSender$Method;.
		/// </summary>
		static IntPtr id_httpMethod;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='httpMethod' and count(parameter)=0]"
		[Register ("httpMethod", "()Lorg/acra/sender/HttpSender$Method;", "GetHttpMethodHandler")]
		public virtual global::Org.Acra.Sender.HttpSender.Method HttpMethod ()
		{
			// Looked up once against class_ref.
			if (id_httpMethod == IntPtr.Zero)
				id_httpMethod = JNIEnv.GetMethodID (class_ref, "httpMethod", "()Lorg/acra/sender/HttpSender$Method;");
			// GetObject wraps the returned Java object as HttpSender.Method and takes over its
			// local reference through TransferLocalRef.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Org.Acra.Sender.HttpSender.Method> (JNIEnv.CallObjectMethod  (Handle, id_httpMethod), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Org.Acra.Sender.HttpSender.Method> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_httpMethod), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for includeDropBoxSystemTags.
		/// </summary>
		static Delegate cb_includeDropBoxSystemTags;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter named by IncludeDropBoxSystemTags; the Func returns bool.
		/// </summary>
		static Delegate GetIncludeDropBoxSystemTagsHandler ()
		{
			if (cb_includeDropBoxSystemTags == null)
				cb_includeDropBoxSystemTags = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IncludeDropBoxSystemTags);
			return cb_includeDropBoxSystemTags;
		}

		/// <summary>
		/// Returns the managed flag for includeDropBoxSystemTags to Java.
		/// </summary>
		static bool n_IncludeDropBoxSystemTags (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IncludeDropBoxSystemTags ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for includeDropBoxSystemTags; the setter is spelled
		/// setIncludeDropboxSystemTags in Java and takes java.lang.Boolean.
		/// </summary>
		static IntPtr id_includeDropBoxSystemTags;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='includeDropBoxSystemTags' and count(parameter)=0]"
		[Register ("includeDropBoxSystemTags", "()Z", "GetIncludeDropBoxSystemTagsHandler")]
		public virtual unsafe bool IncludeDropBoxSystemTags ()
		{
			// The ID is fetched on first use.
			if (id_includeDropBoxSystemTags == IntPtr.Zero)
				id_includeDropBoxSystemTags = JNIEnv.GetMethodID (class_ref, "includeDropBoxSystemTags", "()Z");
			// Primitive boolean result; the subclass branch calls the Java body nonvirtually.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_includeDropBoxSystemTags);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_includeDropBoxSystemTags);
		}

		/// <summary>
		/// Cached JNI ID of the static isNull(String) method; looked up with GetStaticMethodID
		/// rather than GetMethodID.
		/// </summary>
		static IntPtr id_isNull_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='isNull' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isNull", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsNull (string p0)
		{
			// Static Java methods are resolved against the class, so class_ref must be available
			// before this lookup.
			if (id_isNull_Ljava_lang_String_ == IntPtr.Zero)
				id_isNull_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "isNull", "(Ljava/lang/String;)Z");
			// NewString creates a local java.lang.String reference from p0 for the call's
			// argument.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// A static call has no threshold branch: no instance exists, so nothing can be
			// overridden and CallStaticBooleanMethod is always used.
			bool __ret = JNIEnv.CallStaticBooleanMethod  (class_ref, id_isNull_Ljava_lang_String_, new JValue (native_p0));
			// The argument string is released right after the call so repeated IsNull calls do not
			// pile up local references in the current frame.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for logcatArguments, a String[] getter.
		/// </summary>
		static Delegate cb_logcatArguments;
#pragma warning disable 0169
		/// <summary>
		/// Builds the logcatArguments delegate once for by-name registration.
		/// </summary>
		static Delegate GetLogcatArgumentsHandler ()
		{
			if (cb_logcatArguments == null)
				cb_logcatArguments = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_LogcatArguments);
			return cb_logcatArguments;
		}

		/// <summary>
		/// Converts the managed LogcatArguments() array into a new Java String[] for the caller.
		/// </summary>
		static IntPtr n_LogcatArguments (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.LogcatArguments ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for logcatArguments.
		/// </summary>
		static IntPtr id_logcatArguments;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='logcatArguments' and count(parameter)=0]"
		[Register ("logcatArguments", "()[Ljava/lang/String;", "GetLogcatArgumentsHandler")]
		public virtual unsafe string[] LogcatArguments ()
		{
			// The method ID is looked up on the first call only.
			if (id_logcatArguments == IntPtr.Zero)
				id_logcatArguments = JNIEnv.GetMethodID (class_ref, "logcatArguments", "()[Ljava/lang/String;");
			// The returned Java array is copied into a managed string[] and its local reference
			// released; subclasses take the nonvirtual path.
			if (GetType () == ThresholdType)
				return (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_logcatArguments), JniHandleOwnership.TransferLocalRef, typeof (string));
			else
				return (string[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_logcatArguments), JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		/// <summary>
		/// Delegate cache for logcatFilterByPid.
		/// </summary>
		static Delegate cb_logcatFilterByPid;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for LogcatFilterByPid; lazily created and reused.
		/// </summary>
		static Delegate GetLogcatFilterByPidHandler ()
		{
			if (cb_logcatFilterByPid == null)
				cb_logcatFilterByPid = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_LogcatFilterByPid);
			return cb_logcatFilterByPid;
		}

		/// <summary>
		/// Returns the managed override's bool for logcatFilterByPid to Java.
		/// </summary>
		static bool n_LogcatFilterByPid (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.LogcatFilterByPid ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for logcatFilterByPid; the setter takes java.lang.Boolean.
		/// </summary>
		static IntPtr id_logcatFilterByPid;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='logcatFilterByPid' and count(parameter)=0]"
		[Register ("logcatFilterByPid", "()Z", "GetLogcatFilterByPidHandler")]
		public virtual unsafe bool LogcatFilterByPid ()
		{
			// Lazy lookup against class_ref.
			if (id_logcatFilterByPid == IntPtr.Zero)
				id_logcatFilterByPid = JNIEnv.GetMethodID (class_ref, "logcatFilterByPid", "()Z");
			// The boolean result needs no reference release; dispatch follows the threshold rule.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_logcatFilterByPid);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_logcatFilterByPid);
		}

		/// <summary>
		/// Delegate cache for the mailTo string getter.
		/// </summary>
		static Delegate cb_mailTo;
#pragma warning disable 0169
		/// <summary>
		/// Builds the mailTo delegate on first request and returns it afterwards.
		/// </summary>
		static Delegate GetMailToHandler ()
		{
			if (cb_mailTo == null)
				cb_mailTo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_MailTo);
			return cb_mailTo;
		}

		/// <summary>
		/// Java calls this for mailTo on a subclass-backed object; returns a newly created Java
		/// string.
		/// </summary>
		static IntPtr n_MailTo (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.MailTo ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for mailTo.
		/// </summary>
		static IntPtr id_mailTo;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='mailTo' and count(parameter)=0]"
		[Register ("mailTo", "()Ljava/lang/String;", "GetMailToHandler")]
		public virtual global::System.String MailTo ()
		{
			// First-call lookup, reused afterwards.
			if (id_mailTo == IntPtr.Zero)
				id_mailTo = JNIEnv.GetMethodID (class_ref, "mailTo", "()Ljava/lang/String;");
			// Virtual or nonvirtual call, then GetString, which takes over the returned local
			// reference.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_mailTo), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_mailTo), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for maxNumberOfRequestRetries.
		/// </summary>
		static Delegate cb_maxNumberOfRequestRetries;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for MaxNumberOfRequestRetries; the delegate returns int.
		/// </summary>
		static Delegate GetMaxNumberOfRequestRetriesHandler ()
		{
			if (cb_maxNumberOfRequestRetries == null)
				cb_maxNumberOfRequestRetries = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_MaxNumberOfRequestRetries);
			return cb_maxNumberOfRequestRetries;
		}

		/// <summary>
		/// Forwards Java's maxNumberOfRequestRetries call to the managed method and returns its
		/// int.
		/// </summary>
		static int n_MaxNumberOfRequestRetries (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MaxNumberOfRequestRetries ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for maxNumberOfRequestRetries; the matching setter takes
		/// java.lang.Integer, so getter and setter differ in JNI signature.
		/// </summary>
		static IntPtr id_maxNumberOfRequestRetries;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='maxNumberOfRequestRetries' and count(parameter)=0]"
		[Register ("maxNumberOfRequestRetries", "()I", "GetMaxNumberOfRequestRetriesHandler")]
		public virtual unsafe int MaxNumberOfRequestRetries ()
		{
			// The ID is looked up once.
			if (id_maxNumberOfRequestRetries == IntPtr.Zero)
				id_maxNumberOfRequestRetries = JNIEnv.GetMethodID (class_ref, "maxNumberOfRequestRetries", "()I");
			// The int result passes straight through; a subclass uses CallNonvirtualIntMethod.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_maxNumberOfRequestRetries);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_maxNumberOfRequestRetries);
		}

		/// <summary>
		/// Delegate cache for mode, which returns a ReportingInteractionMode object.
		/// </summary>
		static Delegate cb_mode;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for Mode; builds the delegate lazily.
		/// </summary>
		static Delegate GetModeHandler ()
		{
			if (cb_mode == null)
				cb_mode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Mode);
			return cb_mode;
		}

		/// <summary>
		/// Returns the managed Mode() result to Java as a new local reference to its Java object.
		/// </summary>
		static IntPtr n_Mode (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle( __this.Mode ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID of mode, signature ()Lorg/acra/ReportingInteractionMode;.
		/// </summary>
		static IntPtr id_mode;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='mode' and count(parameter)=0]"
		[Register ("mode", "()Lorg/acra/ReportingInteractionMode;", "GetModeHandler")]
		public virtual global::Org.Acra.ReportingInteractionMode Mode ()
		{
			// Resolved on first call.
			if (id_mode == IntPtr.Zero)
				id_mode = JNIEnv.GetMethodID (class_ref, "mode", "()Lorg/acra/ReportingInteractionMode;");
			// GetObject wraps the returned Java object as ReportingInteractionMode and takes
			// ownership of the local reference.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportingInteractionMode> (JNIEnv.CallObjectMethod  (Handle, id_mode), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Org.Acra.ReportingInteractionMode> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_mode), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for reportType, which returns an HttpSender$Type object.
		/// </summary>
		static Delegate cb_reportType;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for ReportType, created on demand.
		/// </summary>
		static Delegate GetReportTypeHandler ()
		{
			if (cb_reportType == null)
				cb_reportType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ReportType);
			return cb_reportType;
		}

		/// <summary>
		/// Java-to-managed path for reportType; the managed result goes back as a fresh local
		/// reference.
		/// </summary>
		static IntPtr n_ReportType (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle( __this.ReportType ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID of reportType, signature ()Lorg/acra/sender/HttpSender$Type;.
		/// </summary>
		static IntPtr id_reportType;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='reportType' and count(parameter)=0]"
		[Register ("reportType", "()Lorg/acra/sender/HttpSender$Type;", "GetReportTypeHandler")]
		public virtual global::Org.Acra.Sender.HttpSender.Type ReportType ()
		{
			// One-time ID lookup.
			if (id_reportType == IntPtr.Zero)
				id_reportType = JNIEnv.GetMethodID (class_ref, "reportType", "()Lorg/acra/sender/HttpSender$Type;");
			// Threshold dispatch, then GetObject wraps the result as HttpSender.Type using
			// TransferLocalRef.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Org.Acra.Sender.HttpSender.Type> (JNIEnv.CallObjectMethod  (Handle, id_reportType), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Org.Acra.Sender.HttpSender.Type> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_reportType), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for resDialogCommentPrompt, an int getter.
		/// </summary>
		static Delegate cb_resDialogCommentPrompt;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for ResDialogCommentPrompt; the first request creates the delegate.
		/// </summary>
		static Delegate GetResDialogCommentPromptHandler ()
		{
			if (cb_resDialogCommentPrompt == null)
				cb_resDialogCommentPrompt = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResDialogCommentPrompt);
			return cb_resDialogCommentPrompt;
		}

		/// <summary>
		/// Returns the managed int for resDialogCommentPrompt to the Java caller.
		/// </summary>
		static int n_ResDialogCommentPrompt (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResDialogCommentPrompt ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for resDialogCommentPrompt, signature ()I.
		/// </summary>
		static IntPtr id_resDialogCommentPrompt;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='resDialogCommentPrompt' and count(parameter)=0]"
		[Register ("resDialogCommentPrompt", "()I", "GetResDialogCommentPromptHandler")]
		public virtual unsafe int ResDialogCommentPrompt ()
		{
			// Looked up once per process.
			if (id_resDialogCommentPrompt == IntPtr.Zero)
				id_resDialogCommentPrompt = JNIEnv.GetMethodID (class_ref, "resDialogCommentPrompt", "()I");
			// The int arrives directly from CallIntMethod or its nonvirtual variant.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_resDialogCommentPrompt);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_resDialogCommentPrompt);
		}

		/// <summary>
		/// Delegate cache for resDialogEmailPrompt.
		/// </summary>
		static Delegate cb_resDialogEmailPrompt;
#pragma warning disable 0169
		/// <summary>
		/// Builds the resDialogEmailPrompt delegate once.
		/// </summary>
		static Delegate GetResDialogEmailPromptHandler ()
		{
			if (cb_resDialogEmailPrompt == null)
				cb_resDialogEmailPrompt = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResDialogEmailPrompt);
			return cb_resDialogEmailPrompt;
		}

		/// <summary>
		/// Forwards Java's call to the possibly overridden ResDialogEmailPrompt and returns the
		/// int.
		/// </summary>
		static int n_ResDialogEmailPrompt (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResDialogEmailPrompt ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for resDialogEmailPrompt.
		/// </summary>
		static IntPtr id_resDialogEmailPrompt;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='resDialogEmailPrompt' and count(parameter)=0]"
		[Register ("resDialogEmailPrompt", "()I", "GetResDialogEmailPromptHandler")]
		public virtual unsafe int ResDialogEmailPrompt ()
		{
			// The first read fills the ID.
			if (id_resDialogEmailPrompt == IntPtr.Zero)
				id_resDialogEmailPrompt = JNIEnv.GetMethodID (class_ref, "resDialogEmailPrompt", "()I");
			// Same int-getter dispatch as the other resDialog members.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_resDialogEmailPrompt);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_resDialogEmailPrompt);
		}

		/// <summary>
		/// Delegate cache for resDialogIcon.
		/// </summary>
		static Delegate cb_resDialogIcon;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for ResDialogIcon, named in its Register attribute.
		/// </summary>
		static Delegate GetResDialogIconHandler ()
		{
			if (cb_resDialogIcon == null)
				cb_resDialogIcon = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResDialogIcon);
			return cb_resDialogIcon;
		}

		/// <summary>
		/// Returns ResDialogIcon()'s int to Java without conversion.
		/// </summary>
		static int n_ResDialogIcon (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResDialogIcon ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for resDialogIcon.
		/// </summary>
		static IntPtr id_resDialogIcon;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='resDialogIcon' and count(parameter)=0]"
		[Register ("resDialogIcon", "()I", "GetResDialogIconHandler")]
		public virtual unsafe int ResDialogIcon ()
		{
			// Lazy lookup against class_ref.
			if (id_resDialogIcon == IntPtr.Zero)
				id_resDialogIcon = JNIEnv.GetMethodID (class_ref, "resDialogIcon", "()I");
			// A subclass reaches the Java getter nonvirtually so an override can call the base
			// wrapper without recursing.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_resDialogIcon);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_resDialogIcon);
		}

		/// <summary>
		/// Delegate cache for resDialogOkToast.
		/// </summary>
		static Delegate cb_resDialogOkToast;
#pragma warning disable 0169
		/// <summary>
		/// Creates the resDialogOkToast delegate once and reuses it.
		/// </summary>
		static Delegate GetResDialogOkToastHandler ()
		{
			if (cb_resDialogOkToast == null)
				cb_resDialogOkToast = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResDialogOkToast);
			return cb_resDialogOkToast;
		}

		/// <summary>
		/// Java-to-managed path for resDialogOkToast; returns the int.
		/// </summary>
		static int n_ResDialogOkToast (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResDialogOkToast ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for resDialogOkToast.
		/// </summary>
		static IntPtr id_resDialogOkToast;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='resDialogOkToast' and count(parameter)=0]"
		[Register ("resDialogOkToast", "()I", "GetResDialogOkToastHandler")]
		public virtual unsafe int ResDialogOkToast ()
		{
			// The ID is looked up on first call.
			if (id_resDialogOkToast == IntPtr.Zero)
				id_resDialogOkToast = JNIEnv.GetMethodID (class_ref, "resDialogOkToast", "()I");
			// Primitive int result; no local reference is created.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_resDialogOkToast);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_resDialogOkToast);
		}

		/// <summary>
		/// Delegate cache for resDialogText.
		/// </summary>
		static Delegate cb_resDialogText;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for ResDialogText; built lazily.
		/// </summary>
		static Delegate GetResDialogTextHandler ()
		{
			if (cb_resDialogText == null)
				cb_resDialogText = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResDialogText);
			return cb_resDialogText;
		}

		/// <summary>
		/// Returns the managed ResDialogText() value to Java.
		/// </summary>
		static int n_ResDialogText (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResDialogText ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for resDialogText.
		/// </summary>
		static IntPtr id_resDialogText;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='resDialogText' and count(parameter)=0]"
		[Register ("resDialogText", "()I", "GetResDialogTextHandler")]
		public virtual unsafe int ResDialogText ()
		{
			// Once-only lookup shared by all instances.
			if (id_resDialogText == IntPtr.Zero)
				id_resDialogText = JNIEnv.GetMethodID (class_ref, "resDialogText", "()I");
			// Threshold dispatch; the int needs no conversion.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_resDialogText);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_resDialogText);
		}

		/// <summary>
		/// Delegate cache for resDialogTitle.
		/// </summary>
		static Delegate cb_resDialogTitle;
#pragma warning disable 0169
		/// <summary>
		/// Builds the resDialogTitle delegate on first request.
		/// </summary>
		static Delegate GetResDialogTitleHandler ()
		{
			if (cb_resDialogTitle == null)
				cb_resDialogTitle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResDialogTitle);
			return cb_resDialogTitle;
		}

		/// <summary>
		/// Forwards to the managed ResDialogTitle and returns its int to Java.
		/// </summary>
		static int n_ResDialogTitle (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResDialogTitle ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for resDialogTitle.
		/// </summary>
		static IntPtr id_resDialogTitle;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='resDialogTitle' and count(parameter)=0]"
		[Register ("resDialogTitle", "()I", "GetResDialogTitleHandler")]
		public virtual unsafe int ResDialogTitle ()
		{
			// Resolved on the first call.
			if (id_resDialogTitle == IntPtr.Zero)
				id_resDialogTitle = JNIEnv.GetMethodID (class_ref, "resDialogTitle", "()I");
			// Virtual call for the exact type, nonvirtual for subclasses.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_resDialogTitle);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_resDialogTitle);
		}

		/// <summary>
		/// Delegate cache for resNotifIcon.
		/// </summary>
		static Delegate cb_resNotifIcon;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for ResNotifIcon; created once.
		/// </summary>
		static Delegate GetResNotifIconHandler ()
		{
			if (cb_resNotifIcon == null)
				cb_resNotifIcon = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResNotifIcon);
			return cb_resNotifIcon;
		}

		/// <summary>
		/// Returns ResNotifIcon()'s int to the Java caller.
		/// </summary>
		static int n_ResNotifIcon (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResNotifIcon ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for resNotifIcon.
		/// </summary>
		static IntPtr id_resNotifIcon;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='resNotifIcon' and count(parameter)=0]"
		[Register ("resNotifIcon", "()I", "GetResNotifIconHandler")]
		public virtual unsafe int ResNotifIcon ()
		{
			// Looked up lazily.
			if (id_resNotifIcon == IntPtr.Zero)
				id_resNotifIcon = JNIEnv.GetMethodID (class_ref, "resNotifIcon", "()I");
			// Primitive int dispatch under the threshold rule.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_resNotifIcon);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_resNotifIcon);
		}

		/// <summary>
		/// Delegate cache for resNotifText.
		/// </summary>
		static Delegate cb_resNotifText;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for ResNotifText; the cached delegate is returned on repeat requests.
		/// </summary>
		static Delegate GetResNotifTextHandler ()
		{
			if (cb_resNotifText == null)
				cb_resNotifText = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResNotifText);
			return cb_resNotifText;
		}

		/// <summary>
		/// Java-to-managed path for resNotifText.
		/// </summary>
		static int n_ResNotifText (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResNotifText ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for resNotifText.
		/// </summary>
		static IntPtr id_resNotifText;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='resNotifText' and count(parameter)=0]"
		[Register ("resNotifText", "()I", "GetResNotifTextHandler")]
		public virtual unsafe int ResNotifText ()
		{
			// One lookup per process.
			if (id_resNotifText == IntPtr.Zero)
				id_resNotifText = JNIEnv.GetMethodID (class_ref, "resNotifText", "()I");
			// The int comes back directly; subclasses call nonvirtually.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_resNotifText);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_resNotifText);
		}

		/// <summary>
		/// Delegate cache for resNotifTickerText.
		/// </summary>
		static Delegate cb_resNotifTickerText;
#pragma warning disable 0169
		/// <summary>
		/// Builds the resNotifTickerText delegate on first request.
		/// </summary>
		static Delegate GetResNotifTickerTextHandler ()
		{
			if (cb_resNotifTickerText == null)
				cb_resNotifTickerText = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResNotifTickerText);
			return cb_resNotifTickerText;
		}

		/// <summary>
		/// Returns the managed ResNotifTickerText() int to Java.
		/// </summary>
		static int n_ResNotifTickerText (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResNotifTickerText ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for resNotifTickerText.
		/// </summary>
		static IntPtr id_resNotifTickerText;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='resNotifTickerText' and count(parameter)=0]"
		[Register ("resNotifTickerText", "()I", "GetResNotifTickerTextHandler")]
		public virtual unsafe int ResNotifTickerText ()
		{
			// Filled on first call.
			if (id_resNotifTickerText == IntPtr.Zero)
				id_resNotifTickerText = JNIEnv.GetMethodID (class_ref, "resNotifTickerText", "()I");
			// Same int-getter dispatch as the other resNotif members.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_resNotifTickerText);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_resNotifTickerText);
		}

		/// <summary>
		/// Delegate cache for resNotifTitle.
		/// </summary>
		static Delegate cb_resNotifTitle;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for ResNotifTitle; lazily created.
		/// </summary>
		static Delegate GetResNotifTitleHandler ()
		{
			if (cb_resNotifTitle == null)
				cb_resNotifTitle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResNotifTitle);
			return cb_resNotifTitle;
		}

		/// <summary>
		/// Forwards Java's resNotifTitle call to the managed method.
		/// </summary>
		static int n_ResNotifTitle (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResNotifTitle ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for resNotifTitle.
		/// </summary>
		static IntPtr id_resNotifTitle;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='resNotifTitle' and count(parameter)=0]"
		[Register ("resNotifTitle", "()I", "GetResNotifTitleHandler")]
		public virtual unsafe int ResNotifTitle ()
		{
			// The ID is looked up once.
			if (id_resNotifTitle == IntPtr.Zero)
				id_resNotifTitle = JNIEnv.GetMethodID (class_ref, "resNotifTitle", "()I");
			// Threshold dispatch returning the raw int.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_resNotifTitle);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_resNotifTitle);
		}

		/// <summary>
		/// Delegate cache for resToastText.
		/// </summary>
		static Delegate cb_resToastText;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for ResToastText, named by its Register attribute.
		/// </summary>
		static Delegate GetResToastTextHandler ()
		{
			if (cb_resToastText == null)
				cb_resToastText = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ResToastText);
			return cb_resToastText;
		}

		/// <summary>
		/// Returns the managed ResToastText() int to Java.
		/// </summary>
		static int n_ResToastText (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResToastText ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for resToastText.
		/// </summary>
		static IntPtr id_resToastText;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='resToastText' and count(parameter)=0]"
		[Register ("resToastText", "()I", "GetResToastTextHandler")]
		public virtual unsafe int ResToastText ()
		{
			// Lazy lookup against class_ref.
			if (id_resToastText == IntPtr.Zero)
				id_resToastText = JNIEnv.GetMethodID (class_ref, "resToastText", "()I");
			// The int needs no conversion; a subclass uses the nonvirtual call.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_resToastText);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_resToastText);
		}

		/// <summary>
		/// Delegate cache for sendReportsInDevMode.
		/// </summary>
		static Delegate cb_sendReportsInDevMode;
#pragma warning disable 0169
		/// <summary>
		/// Builds the sendReportsInDevMode delegate once.
		/// </summary>
		static Delegate GetSendReportsInDevModeHandler ()
		{
			if (cb_sendReportsInDevMode == null)
				cb_sendReportsInDevMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_SendReportsInDevMode);
			return cb_sendReportsInDevMode;
		}

		/// <summary>
		/// Returns the managed flag for sendReportsInDevMode to Java.
		/// </summary>
		static bool n_SendReportsInDevMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SendReportsInDevMode ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for sendReportsInDevMode; the setter takes java.lang.Boolean.
		/// </summary>
		static IntPtr id_sendReportsInDevMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='sendReportsInDevMode' and count(parameter)=0]"
		[Register ("sendReportsInDevMode", "()Z", "GetSendReportsInDevModeHandler")]
		public virtual unsafe bool SendReportsInDevMode ()
		{
			// Looked up on the first read.
			if (id_sendReportsInDevMode == IntPtr.Zero)
				id_sendReportsInDevMode = JNIEnv.GetMethodID (class_ref, "sendReportsInDevMode", "()Z");
			// Primitive boolean result under the threshold rule.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_sendReportsInDevMode);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_sendReportsInDevMode);
		}

		/// <summary>
		/// Delegate cache for the setAdditionalDropboxTags callback; an Action because the Java
		/// method returns void.
		/// </summary>
		static Delegate cb_setAdditionalDropboxTags_arrayLjava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for SetAdditionalDropboxTags; the delegate is created once and reused.
		/// </summary>
		static Delegate GetSetAdditionalDropboxTags_arrayLjava_lang_String_Handler ()
		{
			if (cb_setAdditionalDropboxTags_arrayLjava_lang_String_ == null)
				cb_setAdditionalDropboxTags_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAdditionalDropboxTags_arrayLjava_lang_String_);
			return cb_setAdditionalDropboxTags_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Java calls this with a String[] argument when setAdditionalDropboxTags runs on a
		/// subclass-backed object; the array round-trips so the Java caller sees any element
		/// changes the override makes.
		/// </summary>
		static void n_SetAdditionalDropboxTags_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray builds a managed string[] from the Java array without taking ownership,
			// because the array reference belongs to the caller's frame.
			string[] p0 = (string[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
			// The most-derived managed override receives the managed array.
			__this.SetAdditionalDropboxTags (p0);
			// After the override returns, its array contents are copied back into the Java array;
			// a null array has nothing to copy. Example: if the override replaces element 0 of a
			// two-element array, the Java caller's array shows the new element 0.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setAdditionalDropboxTags, signature ([Ljava/lang/String;)V.
		/// </summary>
		static IntPtr id_setAdditionalDropboxTags_arrayLjava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setAdditionalDropboxTags' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[Register ("setAdditionalDropboxTags", "([Ljava/lang/String;)V", "GetSetAdditionalDropboxTags_arrayLjava_lang_String_Handler")]
		public virtual unsafe void SetAdditionalDropboxTags (string[] p0)
		{
			// The ID is looked up on the first call.
			if (id_setAdditionalDropboxTags_arrayLjava_lang_String_ == IntPtr.Zero)
				id_setAdditionalDropboxTags_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAdditionalDropboxTags", "([Ljava/lang/String;)V");
			// NewArray builds a Java String[] local reference holding p0's elements for the call's
			// argument.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			// Threshold dispatch: exact type calls virtually, a subclass calls the Java body
			// nonvirtually.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setAdditionalDropboxTags_arrayLjava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setAdditionalDropboxTags_arrayLjava_lang_String_, new JValue (native_p0));
			// Copy-back and release run only for a non-null array. Example: p0 = {"a", "b"}
			// becomes a Java array of length 2, the setter runs, then both slots are copied back
			// into p0 so changes made on the Java side reach the caller.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				// The local array reference is released once its contents have been copied back.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the setAdditionalSharedPreferences callback.
		/// </summary>
		static Delegate cb_setAdditionalSharedPreferences_arrayLjava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for SetAdditionalSharedPreferences; lazily builds the Action delegate.
		/// </summary>
		static Delegate GetSetAdditionalSharedPreferences_arrayLjava_lang_String_Handler ()
		{
			if (cb_setAdditionalSharedPreferences_arrayLjava_lang_String_ == null)
				cb_setAdditionalSharedPreferences_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAdditionalSharedPreferences_arrayLjava_lang_String_);
			return cb_setAdditionalSharedPreferences_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed path for setAdditionalSharedPreferences: the incoming Java String[] is
		/// turned into a managed array, passed to the override, and its contents written back.
		/// </summary>
		static void n_SetAdditionalSharedPreferences_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the argument array without taking ownership of the caller's reference.
			string[] p0 = (string[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
			__this.SetAdditionalSharedPreferences (p0);
			// Only a non-null managed array is written back into the Java argument.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setAdditionalSharedPreferences.
		/// </summary>
		static IntPtr id_setAdditionalSharedPreferences_arrayLjava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setAdditionalSharedPreferences' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[Register ("setAdditionalSharedPreferences", "([Ljava/lang/String;)V", "GetSetAdditionalSharedPreferences_arrayLjava_lang_String_Handler")]
		public virtual unsafe void SetAdditionalSharedPreferences (string[] p0)
		{
			// One-time lookup against class_ref.
			if (id_setAdditionalSharedPreferences_arrayLjava_lang_String_ == IntPtr.Zero)
				id_setAdditionalSharedPreferences_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAdditionalSharedPreferences", "([Ljava/lang/String;)V");
			// The managed array is turned into a new Java String[] for the argument.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			// Same threshold rule as the other setters.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setAdditionalSharedPreferences_arrayLjava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setAdditionalSharedPreferences_arrayLjava_lang_String_, new JValue (native_p0));
			// For a non-null p0 the Java array is copied back into p0 and then released, so
			// in-place edits by the Java method become visible to the caller.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the setApplicationLogFile callback.
		/// </summary>
		static Delegate cb_setApplicationLogFile_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for SetApplicationLogFile; the Action takes the string as a JNI
		/// reference.
		/// </summary>
		static Delegate GetSetApplicationLogFile_Ljava_lang_String_Handler ()
		{
			if (cb_setApplicationLogFile_Ljava_lang_String_ == null)
				cb_setApplicationLogFile_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetApplicationLogFile_Ljava_lang_String_);
			return cb_setApplicationLogFile_Ljava_lang_String_;
		}

		/// <summary>
		/// Called by Java with a java.lang.String argument; converts it and passes it to the
		/// managed override.
		/// </summary>
		static void n_SetApplicationLogFile_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// GetString copies the Java string into a managed one without releasing the caller's
			// reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetApplicationLogFile (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setApplicationLogFile, signature (Ljava/lang/String;)V.
		/// </summary>
		static IntPtr id_setApplicationLogFile_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setApplicationLogFile' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setApplicationLogFile", "(Ljava/lang/String;)V", "GetSetApplicationLogFile_Ljava_lang_String_Handler")]
		public virtual unsafe void SetApplicationLogFile (string p0)
		{
			// The ID is looked up on first call.
			if (id_setApplicationLogFile_Ljava_lang_String_ == IntPtr.Zero)
				id_setApplicationLogFile_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setApplicationLogFile", "(Ljava/lang/String;)V");
			// NewString creates a local java.lang.String from p0 to pass as the argument.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Virtual call for the exact type, nonvirtual for a subclass.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setApplicationLogFile_Ljava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setApplicationLogFile_Ljava_lang_String_, new JValue (native_p0));
			// Releases the argument string once the Java call has returned, so repeated setter
			// calls do not grow the frame's local references.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Delegate cache for setApplicationLogFileLines; the Action takes a primitive int.
		/// </summary>
		static Delegate cb_setApplicationLogFileLines_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for SetApplicationLogFileLines, created once.
		/// </summary>
		static Delegate GetSetApplicationLogFileLines_IHandler ()
		{
			if (cb_setApplicationLogFileLines_I == null)
				cb_setApplicationLogFileLines_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetApplicationLogFileLines_I);
			return cb_setApplicationLogFileLines_I;
		}

		/// <summary>
		/// Java passes the int directly; it is forwarded to the managed override without
		/// conversion.
		/// </summary>
		static void n_SetApplicationLogFileLines_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetApplicationLogFileLines (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setApplicationLogFileLines, signature (I)V.
		/// </summary>
		static IntPtr id_setApplicationLogFileLines_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setApplicationLogFileLines' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setApplicationLogFileLines", "(I)V", "GetSetApplicationLogFileLines_IHandler")]
		public virtual unsafe void SetApplicationLogFileLines (int p0)
		{
			// Lazy ID lookup.
			if (id_setApplicationLogFileLines_I == IntPtr.Zero)
				id_setApplicationLogFileLines_I = JNIEnv.GetMethodID (class_ref, "setApplicationLogFileLines", "(I)V");
			// The int is wrapped in a JValue; no reference is created, so there is nothing to
			// release afterwards.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setApplicationLogFileLines_I, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setApplicationLogFileLines_I, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setConnectionTimeout, which takes a java.lang.Integer object rather
		/// than a primitive.
		/// </summary>
		static Delegate cb_setConnectionTimeout_Ljava_lang_Integer_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for SetConnectionTimeout; the Action receives the Integer as a reference.
		/// </summary>
		static Delegate GetSetConnectionTimeout_Ljava_lang_Integer_Handler ()
		{
			if (cb_setConnectionTimeout_Ljava_lang_Integer_ == null)
				cb_setConnectionTimeout_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetConnectionTimeout_Ljava_lang_Integer_);
			return cb_setConnectionTimeout_Ljava_lang_Integer_;
		}

		/// <summary>
		/// Java-to-managed path: the Integer argument is wrapped as Java.Lang.Integer and handed to
		/// the override.
		/// </summary>
		static void n_SetConnectionTimeout_Ljava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer because the argument reference is owned by the Java caller's frame.
			global::Java.Lang.Integer p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetConnectionTimeout (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setConnectionTimeout, signature (Ljava/lang/Integer;)V.
		/// </summary>
		static IntPtr id_setConnectionTimeout_Ljava_lang_Integer_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setConnectionTimeout' and count(parameter)=1 and parameter[1][@type='java.lang.Integer']]"
		[Register ("setConnectionTimeout", "(Ljava/lang/Integer;)V", "GetSetConnectionTimeout_Ljava_lang_Integer_Handler")]
		public virtual unsafe void SetConnectionTimeout (global::Java.Lang.Integer p0)
		{
			// Looked up once against class_ref.
			if (id_setConnectionTimeout_Ljava_lang_Integer_ == IntPtr.Zero)
				id_setConnectionTimeout_Ljava_lang_Integer_ = JNIEnv.GetMethodID (class_ref, "setConnectionTimeout", "(Ljava/lang/Integer;)V");
			// The Integer peer's Java handle is passed through JValue; callers supply a boxed
			// object such as new Java.Lang.Integer(5000), not a plain int, and the wrapper
			// releases nothing because the object stays owned by its managed peer.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setConnectionTimeout_Ljava_lang_Integer_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setConnectionTimeout_Ljava_lang_Integer_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setCustomReportContent, which takes a ReportField array.
		/// </summary>
		static Delegate cb_setCustomReportContent_arrayLorg_acra_ReportField_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for SetCustomReportContent; lazily built.
		/// </summary>
		static Delegate GetSetCustomReportContent_arrayLorg_acra_ReportField_Handler ()
		{
			if (cb_setCustomReportContent_arrayLorg_acra_ReportField_ == null)
				cb_setCustomReportContent_arrayLorg_acra_ReportField_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCustomReportContent_arrayLorg_acra_ReportField_);
			return cb_setCustomReportContent_arrayLorg_acra_ReportField_;
		}

		/// <summary>
		/// Called from Java with a ReportField[]; it is converted to a managed array, passed to the
		/// override and written back.
		/// </summary>
		static void n_SetCustomReportContent_arrayLorg_acra_ReportField_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray wraps each Java element as a managed ReportField; ownership of the array
			// reference stays with the caller.
			global::Org.Acra.ReportField[] p0 = (global::Org.Acra.ReportField[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (global::Org.Acra.ReportField));
			__this.SetCustomReportContent (p0);
			// Changes the override makes to the managed array are copied back into the Java
			// argument when the array is non-null.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setCustomReportContent, signature ([Lorg/acra/ReportField;)V.
		/// </summary>
		static IntPtr id_setCustomReportContent_arrayLorg_acra_ReportField_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setCustomReportContent' and count(parameter)=1 and parameter[1][@type='org.acra.ReportField[]']]"
		[Register ("setCustomReportContent", "([Lorg/acra/ReportField;)V", "GetSetCustomReportContent_arrayLorg_acra_ReportField_Handler")]
		public virtual unsafe void SetCustomReportContent (global::Org.Acra.ReportField[] p0)
		{
			// The ID is looked up on first call.
			if (id_setCustomReportContent_arrayLorg_acra_ReportField_ == IntPtr.Zero)
				id_setCustomReportContent_arrayLorg_acra_ReportField_ = JNIEnv.GetMethodID (class_ref, "setCustomReportContent", "([Lorg/acra/ReportField;)V");
			// NewArray creates a Java ReportField[] holding each element's Java object.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			// Threshold dispatch as in the other setters.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setCustomReportContent_arrayLorg_acra_ReportField_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setCustomReportContent_arrayLorg_acra_ReportField_, new JValue (native_p0));
			// For a non-null p0 the Java array's elements are copied back into p0 and the local
			// reference is released.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for setDeleteOldUnsentReportsOnApplicationStart, which takes a
		/// java.lang.Boolean.
		/// </summary>
		static Delegate cb_setDeleteOldUnsentReportsOnApplicationStart_Ljava_lang_Boolean_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for the boxed-Boolean setter; created once.
		/// </summary>
		static Delegate GetSetDeleteOldUnsentReportsOnApplicationStart_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setDeleteOldUnsentReportsOnApplicationStart_Ljava_lang_Boolean_ == null)
				cb_setDeleteOldUnsentReportsOnApplicationStart_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDeleteOldUnsentReportsOnApplicationStart_Ljava_lang_Boolean_);
			return cb_setDeleteOldUnsentReportsOnApplicationStart_Ljava_lang_Boolean_;
		}

		/// <summary>
		/// Java-to-managed path: wraps the incoming Boolean and passes it to the override.
		/// </summary>
		static void n_SetDeleteOldUnsentReportsOnApplicationStart_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// The argument reference is not taken over, because it belongs to the caller's frame.
			global::Java.Lang.Boolean p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetDeleteOldUnsentReportsOnApplicationStart (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setDeleteOldUnsentReportsOnApplicationStart, signature
		/// (Ljava/lang/Boolean;)V; the getter returns a primitive boolean instead.
		/// </summary>
		static IntPtr id_setDeleteOldUnsentReportsOnApplicationStart_Ljava_lang_Boolean_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setDeleteOldUnsentReportsOnApplicationStart' and count(parameter)=1 and parameter[1][@type='java.lang.Boolean']]"
		[Register ("setDeleteOldUnsentReportsOnApplicationStart", "(Ljava/lang/Boolean;)V", "GetSetDeleteOldUnsentReportsOnApplicationStart_Ljava_lang_Boolean_Handler")]
		public virtual unsafe void SetDeleteOldUnsentReportsOnApplicationStart (global::Java.Lang.Boolean p0)
		{
			// First-call lookup.
			if (id_setDeleteOldUnsentReportsOnApplicationStart_Ljava_lang_Boolean_ == IntPtr.Zero)
				id_setDeleteOldUnsentReportsOnApplicationStart_Ljava_lang_Boolean_ = JNIEnv.GetMethodID (class_ref, "setDeleteOldUnsentReportsOnApplicationStart", "(Ljava/lang/Boolean;)V");
			// The Boolean peer's handle is passed as the argument; callers pass a
			// Java.Lang.Boolean object such as Java.Lang.Boolean.True rather than a C# bool.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setDeleteOldUnsentReportsOnApplicationStart_Ljava_lang_Boolean_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setDeleteOldUnsentReportsOnApplicationStart_Ljava_lang_Boolean_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setDeleteUnapprovedReportsOnApplicationStart.
		/// </summary>
		static Delegate cb_setDeleteUnapprovedReportsOnApplicationStart_Ljava_lang_Boolean_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for the boxed-Boolean setter; lazily created.
		/// </summary>
		static Delegate GetSetDeleteUnapprovedReportsOnApplicationStart_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setDeleteUnapprovedReportsOnApplicationStart_Ljava_lang_Boolean_ == null)
				cb_setDeleteUnapprovedReportsOnApplicationStart_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDeleteUnapprovedReportsOnApplicationStart_Ljava_lang_Boolean_);
			return cb_setDeleteUnapprovedReportsOnApplicationStart_Ljava_lang_Boolean_;
		}

		/// <summary>
		/// Forwards Java's call, with its Boolean argument wrapped, to the managed override.
		/// </summary>
		static void n_SetDeleteUnapprovedReportsOnApplicationStart_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// GetObject wraps the caller-owned reference without releasing it.
			global::Java.Lang.Boolean p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetDeleteUnapprovedReportsOnApplicationStart (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setDeleteUnapprovedReportsOnApplicationStart.
		/// </summary>
		static IntPtr id_setDeleteUnapprovedReportsOnApplicationStart_Ljava_lang_Boolean_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setDeleteUnapprovedReportsOnApplicationStart' and count(parameter)=1 and parameter[1][@type='java.lang.Boolean']]"
		[Register ("setDeleteUnapprovedReportsOnApplicationStart", "(Ljava/lang/Boolean;)V", "GetSetDeleteUnapprovedReportsOnApplicationStart_Ljava_lang_Boolean_Handler")]
		public virtual unsafe void SetDeleteUnapprovedReportsOnApplicationStart (global::Java.Lang.Boolean p0)
		{
			// One lookup per process.
			if (id_setDeleteUnapprovedReportsOnApplicationStart_Ljava_lang_Boolean_ == IntPtr.Zero)
				id_setDeleteUnapprovedReportsOnApplicationStart_Ljava_lang_Boolean_ = JNIEnv.GetMethodID (class_ref, "setDeleteUnapprovedReportsOnApplicationStart", "(Ljava/lang/Boolean;)V");
			// Passes the Boolean object's handle; no local reference is created, so none is
			// released.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setDeleteUnapprovedReportsOnApplicationStart_Ljava_lang_Boolean_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setDeleteUnapprovedReportsOnApplicationStart_Ljava_lang_Boolean_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setDisableSSLCertValidation, which takes a primitive boolean.
		/// </summary>
		static Delegate cb_setDisableSSLCertValidation_Z;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter; the Action's third parameter is a bool because the Java signature is
		/// (Z)V.
		/// </summary>
		static Delegate GetSetDisableSSLCertValidation_ZHandler ()
		{
			if (cb_setDisableSSLCertValidation_Z == null)
				cb_setDisableSSLCertValidation_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDisableSSLCertValidation_Z);
			return cb_setDisableSSLCertValidation_Z;
		}

		/// <summary>
		/// Java passes the boolean by value, so it goes straight to the managed override.
		/// </summary>
		static void n_SetDisableSSLCertValidation_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetDisableSSLCertValidation (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setDisableSSLCertValidation.
		/// </summary>
		static IntPtr id_setDisableSSLCertValidation_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setDisableSSLCertValidation' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setDisableSSLCertValidation", "(Z)V", "GetSetDisableSSLCertValidation_ZHandler")]
		public virtual unsafe void SetDisableSSLCertValidation (bool p0)
		{
			// Looked up on the first call.
			if (id_setDisableSSLCertValidation_Z == IntPtr.Zero)
				id_setDisableSSLCertValidation_Z = JNIEnv.GetMethodID (class_ref, "setDisableSSLCertValidation", "(Z)V");
			// The bool goes into a JValue directly; nothing needs releasing.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setDisableSSLCertValidation_Z, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setDisableSSLCertValidation_Z, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setDropboxCollectionMinutes, an Integer-taking setter.
		/// </summary>
		static Delegate cb_setDropboxCollectionMinutes_Ljava_lang_Integer_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for SetDropboxCollectionMinutes; built once.
		/// </summary>
		static Delegate GetSetDropboxCollectionMinutes_Ljava_lang_Integer_Handler ()
		{
			if (cb_setDropboxCollectionMinutes_Ljava_lang_Integer_ == null)
				cb_setDropboxCollectionMinutes_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDropboxCollectionMinutes_Ljava_lang_Integer_);
			return cb_setDropboxCollectionMinutes_Ljava_lang_Integer_;
		}

		/// <summary>
		/// Wraps Java's Integer argument and passes it to the managed override.
		/// </summary>
		static void n_SetDropboxCollectionMinutes_Ljava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer keeps the caller's ownership of the argument.
			global::Java.Lang.Integer p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetDropboxCollectionMinutes (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setDropboxCollectionMinutes.
		/// </summary>
		static IntPtr id_setDropboxCollectionMinutes_Ljava_lang_Integer_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setDropboxCollectionMinutes' and count(parameter)=1 and parameter[1][@type='java.lang.Integer']]"
		[Register ("setDropboxCollectionMinutes", "(Ljava/lang/Integer;)V", "GetSetDropboxCollectionMinutes_Ljava_lang_Integer_Handler")]
		public virtual unsafe void SetDropboxCollectionMinutes (global::Java.Lang.Integer p0)
		{
			// Lazy lookup against class_ref.
			if (id_setDropboxCollectionMinutes_Ljava_lang_Integer_ == IntPtr.Zero)
				id_setDropboxCollectionMinutes_Ljava_lang_Integer_ = JNIEnv.GetMethodID (class_ref, "setDropboxCollectionMinutes", "(Ljava/lang/Integer;)V");
			// The Integer's handle is passed through JValue under the threshold rule.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setDropboxCollectionMinutes_Ljava_lang_Integer_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setDropboxCollectionMinutes_Ljava_lang_Integer_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setExcludeMatchingSettingsKeys, a String[] setter.
		/// </summary>
		static Delegate cb_setExcludeMatchingSettingsKeys_arrayLjava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, created on first request.
		/// </summary>
		static Delegate GetSetExcludeMatchingSettingsKeys_arrayLjava_lang_String_Handler ()
		{
			if (cb_setExcludeMatchingSettingsKeys_arrayLjava_lang_String_ == null)
				cb_setExcludeMatchingSettingsKeys_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetExcludeMatchingSettingsKeys_arrayLjava_lang_String_);
			return cb_setExcludeMatchingSettingsKeys_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Converts Java's String[] argument, runs the override, then writes the managed contents
		/// back.
		/// </summary>
		static void n_SetExcludeMatchingSettingsKeys_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// The managed copy is built without taking over the Java array reference.
			string[] p0 = (string[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
			__this.SetExcludeMatchingSettingsKeys (p0);
			// Write-back happens only for a non-null array.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setExcludeMatchingSettingsKeys.
		/// </summary>
		static IntPtr id_setExcludeMatchingSettingsKeys_arrayLjava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setExcludeMatchingSettingsKeys' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[Register ("setExcludeMatchingSettingsKeys", "([Ljava/lang/String;)V", "GetSetExcludeMatchingSettingsKeys_arrayLjava_lang_String_Handler")]
		public virtual unsafe void SetExcludeMatchingSettingsKeys (string[] p0)
		{
			// The ID is resolved once.
			if (id_setExcludeMatchingSettingsKeys_arrayLjava_lang_String_ == IntPtr.Zero)
				id_setExcludeMatchingSettingsKeys_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setExcludeMatchingSettingsKeys", "([Ljava/lang/String;)V");
			// Builds the Java String[] argument from p0.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setExcludeMatchingSettingsKeys_arrayLjava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setExcludeMatchingSettingsKeys_arrayLjava_lang_String_, new JValue (native_p0));
			// For a non-null p0, Java-side element changes are copied back into p0 before the
			// local array reference is released.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for setExcludeMatchingSharedPreferencesKeys.
		/// </summary>
		static Delegate cb_setExcludeMatchingSharedPreferencesKeys_arrayLjava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter; the delegate is kept static for the lifetime of Java's use.
		/// </summary>
		static Delegate GetSetExcludeMatchingSharedPreferencesKeys_arrayLjava_lang_String_Handler ()
		{
			if (cb_setExcludeMatchingSharedPreferencesKeys_arrayLjava_lang_String_ == null)
				cb_setExcludeMatchingSharedPreferencesKeys_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetExcludeMatchingSharedPreferencesKeys_arrayLjava_lang_String_);
			return cb_setExcludeMatchingSharedPreferencesKeys_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed path for setExcludeMatchingSharedPreferencesKeys, including copy-back of
		/// the array contents.
		/// </summary>
		static void n_SetExcludeMatchingSharedPreferencesKeys_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the caller's array without taking ownership.
			string[] p0 = (string[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
			__this.SetExcludeMatchingSharedPreferencesKeys (p0);
			// Non-null arrays are written back so the Java caller sees edits made by the override.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setExcludeMatchingSharedPreferencesKeys.
		/// </summary>
		static IntPtr id_setExcludeMatchingSharedPreferencesKeys_arrayLjava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setExcludeMatchingSharedPreferencesKeys' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[Register ("setExcludeMatchingSharedPreferencesKeys", "([Ljava/lang/String;)V", "GetSetExcludeMatchingSharedPreferencesKeys_arrayLjava_lang_String_Handler")]
		public virtual unsafe void SetExcludeMatchingSharedPreferencesKeys (string[] p0)
		{
			// One-time ID lookup.
			if (id_setExcludeMatchingSharedPreferencesKeys_arrayLjava_lang_String_ == IntPtr.Zero)
				id_setExcludeMatchingSharedPreferencesKeys_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setExcludeMatchingSharedPreferencesKeys", "([Ljava/lang/String;)V");
			// The argument array is created from p0's elements.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setExcludeMatchingSharedPreferencesKeys_arrayLjava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setExcludeMatchingSharedPreferencesKeys_arrayLjava_lang_String_, new JValue (native_p0));
			// Copies the Java array back into a non-null p0 and then releases the local reference.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for setForceCloseDialogAfterToast, a boxed-Boolean setter.
		/// </summary>
		static Delegate cb_setForceCloseDialogAfterToast_Ljava_lang_Boolean_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, lazily built.
		/// </summary>
		static Delegate GetSetForceCloseDialogAfterToast_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setForceCloseDialogAfterToast_Ljava_lang_Boolean_ == null)
				cb_setForceCloseDialogAfterToast_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetForceCloseDialogAfterToast_Ljava_lang_Boolean_);
			return cb_setForceCloseDialogAfterToast_Ljava_lang_Boolean_;
		}

		/// <summary>
		/// Wraps Java's Boolean argument and hands it to the override.
		/// </summary>
		static void n_SetForceCloseDialogAfterToast_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// The argument stays owned by the Java caller.
			global::Java.Lang.Boolean p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetForceCloseDialogAfterToast (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setForceCloseDialogAfterToast.
		/// </summary>
		static IntPtr id_setForceCloseDialogAfterToast_Ljava_lang_Boolean_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setForceCloseDialogAfterToast' and count(parameter)=1 and parameter[1][@type='java.lang.Boolean']]"
		[Register ("setForceCloseDialogAfterToast", "(Ljava/lang/Boolean;)V", "GetSetForceCloseDialogAfterToast_Ljava_lang_Boolean_Handler")]
		public virtual unsafe void SetForceCloseDialogAfterToast (global::Java.Lang.Boolean p0)
		{
			// First-call lookup.
			if (id_setForceCloseDialogAfterToast_Ljava_lang_Boolean_ == IntPtr.Zero)
				id_setForceCloseDialogAfterToast_Ljava_lang_Boolean_ = JNIEnv.GetMethodID (class_ref, "setForceCloseDialogAfterToast", "(Ljava/lang/Boolean;)V");
			// Passes the Boolean object's handle under the threshold rule.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setForceCloseDialogAfterToast_Ljava_lang_Boolean_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setForceCloseDialogAfterToast_Ljava_lang_Boolean_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setFormKey, which takes a java.lang.String.
		/// </summary>
		static Delegate cb_setFormKey_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for SetFormKey; created once.
		/// </summary>
		static Delegate GetSetFormKey_Ljava_lang_String_Handler ()
		{
			if (cb_setFormKey_Ljava_lang_String_ == null)
				cb_setFormKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFormKey_Ljava_lang_String_);
			return cb_setFormKey_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts Java's string argument and passes it to the managed override.
		/// </summary>
		static void n_SetFormKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// GetString copies the text without releasing the caller-owned reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetFormKey (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setFormKey.
		/// </summary>
		static IntPtr id_setFormKey_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setFormKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setFormKey", "(Ljava/lang/String;)V", "GetSetFormKey_Ljava_lang_String_Handler")]
		public virtual unsafe void SetFormKey (string p0)
		{
			// Looked up lazily.
			if (id_setFormKey_Ljava_lang_String_ == IntPtr.Zero)
				id_setFormKey_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setFormKey", "(Ljava/lang/String;)V");
			// A local Java string is created from p0 for the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setFormKey_Ljava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setFormKey_Ljava_lang_String_, new JValue (native_p0));
			// The argument's local reference is released after the call returns.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Delegate cache for setFormUri.
		/// </summary>
		static Delegate cb_setFormUri_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for SetFormUri; built on first request.
		/// </summary>
		static Delegate GetSetFormUri_Ljava_lang_String_Handler ()
		{
			if (cb_setFormUri_Ljava_lang_String_ == null)
				cb_setFormUri_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFormUri_Ljava_lang_String_);
			return cb_setFormUri_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed path for setFormUri: the string is copied and forwarded.
		/// </summary>
		static void n_SetFormUri_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// The caller keeps ownership of the argument reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetFormUri (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setFormUri.
		/// </summary>
		static IntPtr id_setFormUri_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setFormUri' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setFormUri", "(Ljava/lang/String;)V", "GetSetFormUri_Ljava_lang_String_Handler")]
		public virtual unsafe void SetFormUri (string p0)
		{
			// One lookup per process.
			if (id_setFormUri_Ljava_lang_String_ == IntPtr.Zero)
				id_setFormUri_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setFormUri", "(Ljava/lang/String;)V");
			// NewString turns p0 into a Java string for the argument.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setFormUri_Ljava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setFormUri_Ljava_lang_String_, new JValue (native_p0));
			// Frees the temporary Java string once the setter has run.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Delegate cache for setFormUriBasicAuthLogin.
		/// </summary>
		static Delegate cb_setFormUriBasicAuthLogin_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, lazily created.
		/// </summary>
		static Delegate GetSetFormUriBasicAuthLogin_Ljava_lang_String_Handler ()
		{
			if (cb_setFormUriBasicAuthLogin_Ljava_lang_String_ == null)
				cb_setFormUriBasicAuthLogin_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFormUriBasicAuthLogin_Ljava_lang_String_);
			return cb_setFormUriBasicAuthLogin_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies Java's string argument and forwards it to SetFormUriBasicAuthLogin.
		/// </summary>
		static void n_SetFormUriBasicAuthLogin_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// No ownership is taken of the incoming reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetFormUriBasicAuthLogin (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setFormUriBasicAuthLogin.
		/// </summary>
		static IntPtr id_setFormUriBasicAuthLogin_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setFormUriBasicAuthLogin' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setFormUriBasicAuthLogin", "(Ljava/lang/String;)V", "GetSetFormUriBasicAuthLogin_Ljava_lang_String_Handler")]
		public virtual unsafe void SetFormUriBasicAuthLogin (string p0)
		{
			// First-call lookup.
			if (id_setFormUriBasicAuthLogin_Ljava_lang_String_ == IntPtr.Zero)
				id_setFormUriBasicAuthLogin_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setFormUriBasicAuthLogin", "(Ljava/lang/String;)V");
			// Creates the Java string argument from p0.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setFormUriBasicAuthLogin_Ljava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setFormUriBasicAuthLogin_Ljava_lang_String_, new JValue (native_p0));
			// Releases the local argument reference after the call.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Delegate cache for setFormUriBasicAuthPassword.
		/// </summary>
		static Delegate cb_setFormUriBasicAuthPassword_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, created once and reused.
		/// </summary>
		static Delegate GetSetFormUriBasicAuthPassword_Ljava_lang_String_Handler ()
		{
			if (cb_setFormUriBasicAuthPassword_Ljava_lang_String_ == null)
				cb_setFormUriBasicAuthPassword_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFormUriBasicAuthPassword_Ljava_lang_String_);
			return cb_setFormUriBasicAuthPassword_Ljava_lang_String_;
		}

		/// <summary>
		/// Forwards Java's string argument to the managed SetFormUriBasicAuthPassword.
		/// </summary>
		static void n_SetFormUriBasicAuthPassword_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// GetString leaves the argument reference with the caller.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetFormUriBasicAuthPassword (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setFormUriBasicAuthPassword.
		/// </summary>
		static IntPtr id_setFormUriBasicAuthPassword_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setFormUriBasicAuthPassword' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setFormUriBasicAuthPassword", "(Ljava/lang/String;)V", "GetSetFormUriBasicAuthPassword_Ljava_lang_String_Handler")]
		public virtual unsafe void SetFormUriBasicAuthPassword (string p0)
		{
			// Lazy lookup against class_ref.
			if (id_setFormUriBasicAuthPassword_Ljava_lang_String_ == IntPtr.Zero)
				id_setFormUriBasicAuthPassword_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setFormUriBasicAuthPassword", "(Ljava/lang/String;)V");
			// The managed string is converted into a local Java string.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setFormUriBasicAuthPassword_Ljava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setFormUriBasicAuthPassword_Ljava_lang_String_, new JValue (native_p0));
			// That local string is released once the Java call returns.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Delegate cache for setHttpMethod, which takes an HttpSender$Method object.
		/// </summary>
		static Delegate cb_setHttpMethod_Lorg_acra_sender_HttpSender_Method_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for SetHttpMethod; lazily built.
		/// </summary>
		static Delegate GetSetHttpMethod_Lorg_acra_sender_HttpSender_Method_Handler ()
		{
			if (cb_setHttpMethod_Lorg_acra_sender_HttpSender_Method_ == null)
				cb_setHttpMethod_Lorg_acra_sender_HttpSender_Method_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetHttpMethod_Lorg_acra_sender_HttpSender_Method_);
			return cb_setHttpMethod_Lorg_acra_sender_HttpSender_Method_;
		}

		/// <summary>
		/// Wraps Java's HttpSender$Method argument as a managed peer and passes it to the override.
		/// </summary>
		static void n_SetHttpMethod_Lorg_acra_sender_HttpSender_Method_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer because the Java caller owns the argument.
			global::Org.Acra.Sender.HttpSender.Method p0 = global::Java.Lang.Object.GetObject<global::Org.Acra.Sender.HttpSender.Method> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetHttpMethod (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setHttpMethod, signature (Lorg/acra/sender/HttpSender$Method;)V.
		/// </summary>
		static IntPtr id_setHttpMethod_Lorg_acra_sender_HttpSender_Method_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setHttpMethod' and count(parameter)=1 and parameter[1][@type='org.acra.sender.HttpSender.Method']]"
		[Register ("setHttpMethod", "(Lorg/acra/sender/HttpSender$Method;)V", "GetSetHttpMethod_Lorg_acra_sender_HttpSender_Method_Handler")]
		public virtual unsafe void SetHttpMethod (global::Org.Acra.Sender.HttpSender.Method p0)
		{
			// Looked up once.
			if (id_setHttpMethod_Lorg_acra_sender_HttpSender_Method_ == IntPtr.Zero)
				id_setHttpMethod_Lorg_acra_sender_HttpSender_Method_ = JNIEnv.GetMethodID (class_ref, "setHttpMethod", "(Lorg/acra/sender/HttpSender$Method;)V");
			// The object's existing handle is passed, so no reference is created or released here.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setHttpMethod_Lorg_acra_sender_HttpSender_Method_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setHttpMethod_Lorg_acra_sender_HttpSender_Method_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setIncludeDropboxSystemTags, a boxed-Boolean setter.
		/// </summary>
		static Delegate cb_setIncludeDropboxSystemTags_Ljava_lang_Boolean_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, created on demand.
		/// </summary>
		static Delegate GetSetIncludeDropboxSystemTags_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setIncludeDropboxSystemTags_Ljava_lang_Boolean_ == null)
				cb_setIncludeDropboxSystemTags_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetIncludeDropboxSystemTags_Ljava_lang_Boolean_);
			return cb_setIncludeDropboxSystemTags_Ljava_lang_Boolean_;
		}

		/// <summary>
		/// Forwards Java's Boolean argument to the override after wrapping it.
		/// </summary>
		static void n_SetIncludeDropboxSystemTags_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// The wrapper does not take over the caller's reference.
			global::Java.Lang.Boolean p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetIncludeDropboxSystemTags (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setIncludeDropboxSystemTags.
		/// </summary>
		static IntPtr id_setIncludeDropboxSystemTags_Ljava_lang_Boolean_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setIncludeDropboxSystemTags' and count(parameter)=1 and parameter[1][@type='java.lang.Boolean']]"
		[Register ("setIncludeDropboxSystemTags", "(Ljava/lang/Boolean;)V", "GetSetIncludeDropboxSystemTags_Ljava_lang_Boolean_Handler")]
		public virtual unsafe void SetIncludeDropboxSystemTags (global::Java.Lang.Boolean p0)
		{
			// One-time lookup.
			if (id_setIncludeDropboxSystemTags_Ljava_lang_Boolean_ == IntPtr.Zero)
				id_setIncludeDropboxSystemTags_Ljava_lang_Boolean_ = JNIEnv.GetMethodID (class_ref, "setIncludeDropboxSystemTags", "(Ljava/lang/Boolean;)V");
			// The Boolean handle is passed under the threshold rule.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setIncludeDropboxSystemTags_Ljava_lang_Boolean_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setIncludeDropboxSystemTags_Ljava_lang_Boolean_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setLogcatArguments, a String[] setter.
		/// </summary>
		static Delegate cb_setLogcatArguments_arrayLjava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, lazily built.
		/// </summary>
		static Delegate GetSetLogcatArguments_arrayLjava_lang_String_Handler ()
		{
			if (cb_setLogcatArguments_arrayLjava_lang_String_ == null)
				cb_setLogcatArguments_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLogcatArguments_arrayLjava_lang_String_);
			return cb_setLogcatArguments_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Converts Java's String[] to a managed array, runs the override, then copies the contents
		/// back.
		/// </summary>
		static void n_SetLogcatArguments_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// Built from the caller's array without taking ownership.
			string[] p0 = (string[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
			__this.SetLogcatArguments (p0);
			// Write-back occurs only when the array is non-null.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setLogcatArguments.
		/// </summary>
		static IntPtr id_setLogcatArguments_arrayLjava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setLogcatArguments' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[Register ("setLogcatArguments", "([Ljava/lang/String;)V", "GetSetLogcatArguments_arrayLjava_lang_String_Handler")]
		public virtual unsafe void SetLogcatArguments (string[] p0)
		{
			// First-call lookup.
			if (id_setLogcatArguments_arrayLjava_lang_String_ == IntPtr.Zero)
				id_setLogcatArguments_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setLogcatArguments", "([Ljava/lang/String;)V");
			// Creates the Java String[] argument from p0.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setLogcatArguments_arrayLjava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setLogcatArguments_arrayLjava_lang_String_, new JValue (native_p0));
			// For a non-null p0, Java-side changes are copied into p0 and the local array is
			// released.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for setLogcatFilterByPid.
		/// </summary>
		static Delegate cb_setLogcatFilterByPid_Ljava_lang_Boolean_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for the boxed-Boolean setter, built once.
		/// </summary>
		static Delegate GetSetLogcatFilterByPid_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setLogcatFilterByPid_Ljava_lang_Boolean_ == null)
				cb_setLogcatFilterByPid_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLogcatFilterByPid_Ljava_lang_Boolean_);
			return cb_setLogcatFilterByPid_Ljava_lang_Boolean_;
		}

		/// <summary>
		/// Wraps Java's Boolean argument and forwards it.
		/// </summary>
		static void n_SetLogcatFilterByPid_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// The caller retains ownership of the argument reference.
			global::Java.Lang.Boolean p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetLogcatFilterByPid (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setLogcatFilterByPid.
		/// </summary>
		static IntPtr id_setLogcatFilterByPid_Ljava_lang_Boolean_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setLogcatFilterByPid' and count(parameter)=1 and parameter[1][@type='java.lang.Boolean']]"
		[Register ("setLogcatFilterByPid", "(Ljava/lang/Boolean;)V", "GetSetLogcatFilterByPid_Ljava_lang_Boolean_Handler")]
		public virtual unsafe void SetLogcatFilterByPid (global::Java.Lang.Boolean p0)
		{
			// Lazy ID lookup.
			if (id_setLogcatFilterByPid_Ljava_lang_Boolean_ == IntPtr.Zero)
				id_setLogcatFilterByPid_Ljava_lang_Boolean_ = JNIEnv.GetMethodID (class_ref, "setLogcatFilterByPid", "(Ljava/lang/Boolean;)V");
			// Passes the Boolean object's handle; virtual or nonvirtual per the threshold rule.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setLogcatFilterByPid_Ljava_lang_Boolean_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setLogcatFilterByPid_Ljava_lang_Boolean_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setMailTo.
		/// </summary>
		static Delegate cb_setMailTo_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for SetMailTo, created on first request.
		/// </summary>
		static Delegate GetSetMailTo_Ljava_lang_String_Handler ()
		{
			if (cb_setMailTo_Ljava_lang_String_ == null)
				cb_setMailTo_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMailTo_Ljava_lang_String_);
			return cb_setMailTo_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies Java's string argument and forwards it to the managed override.
		/// </summary>
		static void n_SetMailTo_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// GetString does not release the caller-owned reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetMailTo (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setMailTo.
		/// </summary>
		static IntPtr id_setMailTo_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setMailTo' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setMailTo", "(Ljava/lang/String;)V", "GetSetMailTo_Ljava_lang_String_Handler")]
		public virtual unsafe void SetMailTo (string p0)
		{
			// One lookup per process.
			if (id_setMailTo_Ljava_lang_String_ == IntPtr.Zero)
				id_setMailTo_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setMailTo", "(Ljava/lang/String;)V");
			// Converts p0 into a temporary Java string.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setMailTo_Ljava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setMailTo_Ljava_lang_String_, new JValue (native_p0));
			// Releases the temporary string after the call.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Delegate cache for setMaxNumberOfRequestRetries, an Integer setter.
		/// </summary>
		static Delegate cb_setMaxNumberOfRequestRetries_Ljava_lang_Integer_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, lazily created.
		/// </summary>
		static Delegate GetSetMaxNumberOfRequestRetries_Ljava_lang_Integer_Handler ()
		{
			if (cb_setMaxNumberOfRequestRetries_Ljava_lang_Integer_ == null)
				cb_setMaxNumberOfRequestRetries_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMaxNumberOfRequestRetries_Ljava_lang_Integer_);
			return cb_setMaxNumberOfRequestRetries_Ljava_lang_Integer_;
		}

		/// <summary>
		/// Wraps Java's Integer argument and forwards it.
		/// </summary>
		static void n_SetMaxNumberOfRequestRetries_Ljava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// No ownership is taken of the argument.
			global::Java.Lang.Integer p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetMaxNumberOfRequestRetries (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setMaxNumberOfRequestRetries.
		/// </summary>
		static IntPtr id_setMaxNumberOfRequestRetries_Ljava_lang_Integer_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setMaxNumberOfRequestRetries' and count(parameter)=1 and parameter[1][@type='java.lang.Integer']]"
		[Register ("setMaxNumberOfRequestRetries", "(Ljava/lang/Integer;)V", "GetSetMaxNumberOfRequestRetries_Ljava_lang_Integer_Handler")]
		public virtual unsafe void SetMaxNumberOfRequestRetries (global::Java.Lang.Integer p0)
		{
			// Looked up once.
			if (id_setMaxNumberOfRequestRetries_Ljava_lang_Integer_ == IntPtr.Zero)
				id_setMaxNumberOfRequestRetries_Ljava_lang_Integer_ = JNIEnv.GetMethodID (class_ref, "setMaxNumberOfRequestRetries", "(Ljava/lang/Integer;)V");
			// Passes the Integer object's handle; callers supply a Java.Lang.Integer such as new
			// Java.Lang.Integer(3).
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setMaxNumberOfRequestRetries_Ljava_lang_Integer_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setMaxNumberOfRequestRetries_Ljava_lang_Integer_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setMode, which takes a ReportingInteractionMode object.
		/// </summary>
		static Delegate cb_setMode_Lorg_acra_ReportingInteractionMode_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for SetMode, built once.
		/// </summary>
		static Delegate GetSetMode_Lorg_acra_ReportingInteractionMode_Handler ()
		{
			if (cb_setMode_Lorg_acra_ReportingInteractionMode_ == null)
				cb_setMode_Lorg_acra_ReportingInteractionMode_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMode_Lorg_acra_ReportingInteractionMode_);
			return cb_setMode_Lorg_acra_ReportingInteractionMode_;
		}

		/// <summary>
		/// Wraps Java's mode argument as a managed peer and passes it to the override.
		/// </summary>
		static void n_SetMode_Lorg_acra_ReportingInteractionMode_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// The argument reference stays with the caller's frame.
			global::Org.Acra.ReportingInteractionMode p0 = global::Java.Lang.Object.GetObject<global::Org.Acra.ReportingInteractionMode> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetMode (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setMode.
		/// </summary>
		static IntPtr id_setMode_Lorg_acra_ReportingInteractionMode_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setMode' and count(parameter)=1 and parameter[1][@type='org.acra.ReportingInteractionMode']]"
		[Register ("setMode", "(Lorg/acra/ReportingInteractionMode;)V", "GetSetMode_Lorg_acra_ReportingInteractionMode_Handler")]
		public virtual unsafe void SetMode (global::Org.Acra.ReportingInteractionMode p0)
		{
			// First-call lookup.
			if (id_setMode_Lorg_acra_ReportingInteractionMode_ == IntPtr.Zero)
				id_setMode_Lorg_acra_ReportingInteractionMode_ = JNIEnv.GetMethodID (class_ref, "setMode", "(Lorg/acra/ReportingInteractionMode;)V");
			// Passes the mode object's handle under the threshold rule.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setMode_Lorg_acra_ReportingInteractionMode_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setMode_Lorg_acra_ReportingInteractionMode_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setReportType, which takes an HttpSender$Type object.
		/// </summary>
		static Delegate cb_setReportType_Lorg_acra_sender_HttpSender_Type_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, lazily built.
		/// </summary>
		static Delegate GetSetReportType_Lorg_acra_sender_HttpSender_Type_Handler ()
		{
			if (cb_setReportType_Lorg_acra_sender_HttpSender_Type_ == null)
				cb_setReportType_Lorg_acra_sender_HttpSender_Type_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetReportType_Lorg_acra_sender_HttpSender_Type_);
			return cb_setReportType_Lorg_acra_sender_HttpSender_Type_;
		}

		/// <summary>
		/// Wraps Java's HttpSender$Type argument and forwards it.
		/// </summary>
		static void n_SetReportType_Lorg_acra_sender_HttpSender_Type_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves ownership with the Java caller.
			global::Org.Acra.Sender.HttpSender.Type p0 = global::Java.Lang.Object.GetObject<global::Org.Acra.Sender.HttpSender.Type> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetReportType (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setReportType.
		/// </summary>
		static IntPtr id_setReportType_Lorg_acra_sender_HttpSender_Type_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setReportType' and count(parameter)=1 and parameter[1][@type='org.acra.sender.HttpSender.Type']]"
		[Register ("setReportType", "(Lorg/acra/sender/HttpSender$Type;)V", "GetSetReportType_Lorg_acra_sender_HttpSender_Type_Handler")]
		public virtual unsafe void SetReportType (global::Org.Acra.Sender.HttpSender.Type p0)
		{
			// One-time lookup.
			if (id_setReportType_Lorg_acra_sender_HttpSender_Type_ == IntPtr.Zero)
				id_setReportType_Lorg_acra_sender_HttpSender_Type_ = JNIEnv.GetMethodID (class_ref, "setReportType", "(Lorg/acra/sender/HttpSender$Type;)V");
			// Passes the type object's handle; nothing is released afterwards.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setReportType_Lorg_acra_sender_HttpSender_Type_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setReportType_Lorg_acra_sender_HttpSender_Type_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setResDialogCommentPrompt, a primitive-int setter.
		/// </summary>
		static Delegate cb_setResDialogCommentPrompt_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, created once.
		/// </summary>
		static Delegate GetSetResDialogCommentPrompt_IHandler ()
		{
			if (cb_setResDialogCommentPrompt_I == null)
				cb_setResDialogCommentPrompt_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetResDialogCommentPrompt_I);
			return cb_setResDialogCommentPrompt_I;
		}

		/// <summary>
		/// Java's int argument goes straight to the managed override.
		/// </summary>
		static void n_SetResDialogCommentPrompt_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetResDialogCommentPrompt (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setResDialogCommentPrompt, signature (I)V.
		/// </summary>
		static IntPtr id_setResDialogCommentPrompt_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setResDialogCommentPrompt' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setResDialogCommentPrompt", "(I)V", "GetSetResDialogCommentPrompt_IHandler")]
		public virtual unsafe void SetResDialogCommentPrompt (int p0)
		{
			// Lazy lookup.
			if (id_setResDialogCommentPrompt_I == IntPtr.Zero)
				id_setResDialogCommentPrompt_I = JNIEnv.GetMethodID (class_ref, "setResDialogCommentPrompt", "(I)V");
			// The int is wrapped in a JValue; no references are involved.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setResDialogCommentPrompt_I, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setResDialogCommentPrompt_I, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setResDialogEmailPrompt.
		/// </summary>
		static Delegate cb_setResDialogEmailPrompt_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, built on first request.
		/// </summary>
		static Delegate GetSetResDialogEmailPrompt_IHandler ()
		{
			if (cb_setResDialogEmailPrompt_I == null)
				cb_setResDialogEmailPrompt_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetResDialogEmailPrompt_I);
			return cb_setResDialogEmailPrompt_I;
		}

		/// <summary>
		/// Forwards Java's int to SetResDialogEmailPrompt.
		/// </summary>
		static void n_SetResDialogEmailPrompt_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetResDialogEmailPrompt (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setResDialogEmailPrompt.
		/// </summary>
		static IntPtr id_setResDialogEmailPrompt_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setResDialogEmailPrompt' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setResDialogEmailPrompt", "(I)V", "GetSetResDialogEmailPrompt_IHandler")]
		public virtual unsafe void SetResDialogEmailPrompt (int p0)
		{
			// One lookup per process.
			if (id_setResDialogEmailPrompt_I == IntPtr.Zero)
				id_setResDialogEmailPrompt_I = JNIEnv.GetMethodID (class_ref, "setResDialogEmailPrompt", "(I)V");
			// Int argument passed by value under the threshold rule.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setResDialogEmailPrompt_I, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setResDialogEmailPrompt_I, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setResDialogIcon.
		/// </summary>
		static Delegate cb_setResDialogIcon_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, lazily created.
		/// </summary>
		static Delegate GetSetResDialogIcon_IHandler ()
		{
			if (cb_setResDialogIcon_I == null)
				cb_setResDialogIcon_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetResDialogIcon_I);
			return cb_setResDialogIcon_I;
		}

		/// <summary>
		/// Java's int goes unchanged to SetResDialogIcon.
		/// </summary>
		static void n_SetResDialogIcon_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetResDialogIcon (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setResDialogIcon.
		/// </summary>
		static IntPtr id_setResDialogIcon_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setResDialogIcon' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setResDialogIcon", "(I)V", "GetSetResDialogIcon_IHandler")]
		public virtual unsafe void SetResDialogIcon (int p0)
		{
			// First-call lookup.
			if (id_setResDialogIcon_I == IntPtr.Zero)
				id_setResDialogIcon_I = JNIEnv.GetMethodID (class_ref, "setResDialogIcon", "(I)V");
			// Passes the int directly; subclasses call the Java body nonvirtually.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setResDialogIcon_I, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setResDialogIcon_I, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setResDialogOkToast.
		/// </summary>
		static Delegate cb_setResDialogOkToast_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, created once.
		/// </summary>
		static Delegate GetSetResDialogOkToast_IHandler ()
		{
			if (cb_setResDialogOkToast_I == null)
				cb_setResDialogOkToast_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetResDialogOkToast_I);
			return cb_setResDialogOkToast_I;
		}

		/// <summary>
		/// Forwards Java's int argument to the override.
		/// </summary>
		static void n_SetResDialogOkToast_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetResDialogOkToast (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setResDialogOkToast.
		/// </summary>
		static IntPtr id_setResDialogOkToast_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setResDialogOkToast' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setResDialogOkToast", "(I)V", "GetSetResDialogOkToast_IHandler")]
		public virtual unsafe void SetResDialogOkToast (int p0)
		{
			// Lazy lookup.
			if (id_setResDialogOkToast_I == IntPtr.Zero)
				id_setResDialogOkToast_I = JNIEnv.GetMethodID (class_ref, "setResDialogOkToast", "(I)V");
			// The int needs no release after the call.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setResDialogOkToast_I, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setResDialogOkToast_I, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setResDialogText.
		/// </summary>
		static Delegate cb_setResDialogText_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, built on demand.
		/// </summary>
		static Delegate GetSetResDialogText_IHandler ()
		{
			if (cb_setResDialogText_I == null)
				cb_setResDialogText_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetResDialogText_I);
			return cb_setResDialogText_I;
		}

		/// <summary>
		/// Java's int is handed to SetResDialogText.
		/// </summary>
		static void n_SetResDialogText_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetResDialogText (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setResDialogText.
		/// </summary>
		static IntPtr id_setResDialogText_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setResDialogText' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setResDialogText", "(I)V", "GetSetResDialogText_IHandler")]
		public virtual unsafe void SetResDialogText (int p0)
		{
			// One-time lookup.
			if (id_setResDialogText_I == IntPtr.Zero)
				id_setResDialogText_I = JNIEnv.GetMethodID (class_ref, "setResDialogText", "(I)V");
			// Int passed through JValue under the threshold rule.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setResDialogText_I, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setResDialogText_I, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setResDialogTitle.
		/// </summary>
		static Delegate cb_setResDialogTitle_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, lazily built.
		/// </summary>
		static Delegate GetSetResDialogTitle_IHandler ()
		{
			if (cb_setResDialogTitle_I == null)
				cb_setResDialogTitle_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetResDialogTitle_I);
			return cb_setResDialogTitle_I;
		}

		/// <summary>
		/// Forwards Java's int argument to SetResDialogTitle.
		/// </summary>
		static void n_SetResDialogTitle_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetResDialogTitle (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setResDialogTitle.
		/// </summary>
		static IntPtr id_setResDialogTitle_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setResDialogTitle' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setResDialogTitle", "(I)V", "GetSetResDialogTitle_IHandler")]
		public virtual unsafe void SetResDialogTitle (int p0)
		{
			// First-call lookup.
			if (id_setResDialogTitle_I == IntPtr.Zero)
				id_setResDialogTitle_I = JNIEnv.GetMethodID (class_ref, "setResDialogTitle", "(I)V");
			// Virtual or nonvirtual dispatch with the int argument.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setResDialogTitle_I, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setResDialogTitle_I, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setResNotifIcon.
		/// </summary>
		static Delegate cb_setResNotifIcon_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, created once.
		/// </summary>
		static Delegate GetSetResNotifIcon_IHandler ()
		{
			if (cb_setResNotifIcon_I == null)
				cb_setResNotifIcon_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetResNotifIcon_I);
			return cb_setResNotifIcon_I;
		}

		/// <summary>
		/// Java's int goes straight to SetResNotifIcon.
		/// </summary>
		static void n_SetResNotifIcon_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetResNotifIcon (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setResNotifIcon.
		/// </summary>
		static IntPtr id_setResNotifIcon_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setResNotifIcon' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setResNotifIcon", "(I)V", "GetSetResNotifIcon_IHandler")]
		public virtual unsafe void SetResNotifIcon (int p0)
		{
			// Lazy lookup.
			if (id_setResNotifIcon_I == IntPtr.Zero)
				id_setResNotifIcon_I = JNIEnv.GetMethodID (class_ref, "setResNotifIcon", "(I)V");
			// Passes the int; no references are created.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setResNotifIcon_I, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setResNotifIcon_I, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setResNotifText.
		/// </summary>
		static Delegate cb_setResNotifText_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, built on first request.
		/// </summary>
		static Delegate GetSetResNotifText_IHandler ()
		{
			if (cb_setResNotifText_I == null)
				cb_setResNotifText_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetResNotifText_I);
			return cb_setResNotifText_I;
		}

		/// <summary>
		/// Forwards Java's int to SetResNotifText.
		/// </summary>
		static void n_SetResNotifText_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetResNotifText (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setResNotifText.
		/// </summary>
		static IntPtr id_setResNotifText_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setResNotifText' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setResNotifText", "(I)V", "GetSetResNotifText_IHandler")]
		public virtual unsafe void SetResNotifText (int p0)
		{
			// One lookup per process.
			if (id_setResNotifText_I == IntPtr.Zero)
				id_setResNotifText_I = JNIEnv.GetMethodID (class_ref, "setResNotifText", "(I)V");
			// Threshold dispatch with the int argument.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setResNotifText_I, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setResNotifText_I, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setResNotifTickerText.
		/// </summary>
		static Delegate cb_setResNotifTickerText_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, lazily created.
		/// </summary>
		static Delegate GetSetResNotifTickerText_IHandler ()
		{
			if (cb_setResNotifTickerText_I == null)
				cb_setResNotifTickerText_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetResNotifTickerText_I);
			return cb_setResNotifTickerText_I;
		}

		/// <summary>
		/// Java's int is passed to SetResNotifTickerText.
		/// </summary>
		static void n_SetResNotifTickerText_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetResNotifTickerText (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setResNotifTickerText.
		/// </summary>
		static IntPtr id_setResNotifTickerText_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setResNotifTickerText' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setResNotifTickerText", "(I)V", "GetSetResNotifTickerText_IHandler")]
		public virtual unsafe void SetResNotifTickerText (int p0)
		{
			// First-call lookup.
			if (id_setResNotifTickerText_I == IntPtr.Zero)
				id_setResNotifTickerText_I = JNIEnv.GetMethodID (class_ref, "setResNotifTickerText", "(I)V");
			// The int travels by value; nothing to release.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setResNotifTickerText_I, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setResNotifTickerText_I, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setResNotifTitle.
		/// </summary>
		static Delegate cb_setResNotifTitle_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, created once.
		/// </summary>
		static Delegate GetSetResNotifTitle_IHandler ()
		{
			if (cb_setResNotifTitle_I == null)
				cb_setResNotifTitle_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetResNotifTitle_I);
			return cb_setResNotifTitle_I;
		}

		/// <summary>
		/// Forwards Java's int to SetResNotifTitle.
		/// </summary>
		static void n_SetResNotifTitle_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetResNotifTitle (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setResNotifTitle.
		/// </summary>
		static IntPtr id_setResNotifTitle_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setResNotifTitle' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setResNotifTitle", "(I)V", "GetSetResNotifTitle_IHandler")]
		public virtual unsafe void SetResNotifTitle (int p0)
		{
			// Lazy lookup.
			if (id_setResNotifTitle_I == IntPtr.Zero)
				id_setResNotifTitle_I = JNIEnv.GetMethodID (class_ref, "setResNotifTitle", "(I)V");
			// Int argument dispatched under the threshold rule.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setResNotifTitle_I, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setResNotifTitle_I, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setResToastText.
		/// </summary>
		static Delegate cb_setResToastText_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, built on demand.
		/// </summary>
		static Delegate GetSetResToastText_IHandler ()
		{
			if (cb_setResToastText_I == null)
				cb_setResToastText_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetResToastText_I);
			return cb_setResToastText_I;
		}

		/// <summary>
		/// Java's int goes unchanged to SetResToastText.
		/// </summary>
		static void n_SetResToastText_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetResToastText (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setResToastText.
		/// </summary>
		static IntPtr id_setResToastText_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setResToastText' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setResToastText", "(I)V", "GetSetResToastText_IHandler")]
		public virtual unsafe void SetResToastText (int p0)
		{
			// One-time lookup.
			if (id_setResToastText_I == IntPtr.Zero)
				id_setResToastText_I = JNIEnv.GetMethodID (class_ref, "setResToastText", "(I)V");
			// Passes the int; subclasses reach the Java body nonvirtually.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setResToastText_I, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setResToastText_I, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setSendReportsInDevMode, a boxed-Boolean setter.
		/// </summary>
		static Delegate cb_setSendReportsInDevMode_Ljava_lang_Boolean_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, lazily built.
		/// </summary>
		static Delegate GetSetSendReportsInDevMode_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setSendReportsInDevMode_Ljava_lang_Boolean_ == null)
				cb_setSendReportsInDevMode_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSendReportsInDevMode_Ljava_lang_Boolean_);
			return cb_setSendReportsInDevMode_Ljava_lang_Boolean_;
		}

		/// <summary>
		/// Wraps Java's Boolean argument and forwards it to the override.
		/// </summary>
		static void n_SetSendReportsInDevMode_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// The caller keeps ownership of the argument reference.
			global::Java.Lang.Boolean p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetSendReportsInDevMode (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setSendReportsInDevMode.
		/// </summary>
		static IntPtr id_setSendReportsInDevMode_Ljava_lang_Boolean_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setSendReportsInDevMode' and count(parameter)=1 and parameter[1][@type='java.lang.Boolean']]"
		[Register ("setSendReportsInDevMode", "(Ljava/lang/Boolean;)V", "GetSetSendReportsInDevMode_Ljava_lang_Boolean_Handler")]
		public virtual unsafe void SetSendReportsInDevMode (global::Java.Lang.Boolean p0)
		{
			// First-call lookup.
			if (id_setSendReportsInDevMode_Ljava_lang_Boolean_ == IntPtr.Zero)
				id_setSendReportsInDevMode_Ljava_lang_Boolean_ = JNIEnv.GetMethodID (class_ref, "setSendReportsInDevMode", "(Ljava/lang/Boolean;)V");
			// Passes the Boolean object's handle; no local reference to free.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setSendReportsInDevMode_Ljava_lang_Boolean_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setSendReportsInDevMode_Ljava_lang_Boolean_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setSharedPreferenceMode, an Integer setter; its Java name lacks the s
		/// that the sharedPreferencesMode getter has.
		/// </summary>
		static Delegate cb_setSharedPreferenceMode_Ljava_lang_Integer_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, created once.
		/// </summary>
		static Delegate GetSetSharedPreferenceMode_Ljava_lang_Integer_Handler ()
		{
			if (cb_setSharedPreferenceMode_Ljava_lang_Integer_ == null)
				cb_setSharedPreferenceMode_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSharedPreferenceMode_Ljava_lang_Integer_);
			return cb_setSharedPreferenceMode_Ljava_lang_Integer_;
		}

		/// <summary>
		/// Wraps Java's Integer argument and forwards it to SetSharedPreferenceMode.
		/// </summary>
		static void n_SetSharedPreferenceMode_Ljava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer keeps ownership with the caller.
			global::Java.Lang.Integer p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetSharedPreferenceMode (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setSharedPreferenceMode.
		/// </summary>
		static IntPtr id_setSharedPreferenceMode_Ljava_lang_Integer_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setSharedPreferenceMode' and count(parameter)=1 and parameter[1][@type='java.lang.Integer']]"
		[Register ("setSharedPreferenceMode", "(Ljava/lang/Integer;)V", "GetSetSharedPreferenceMode_Ljava_lang_Integer_Handler")]
		public virtual unsafe void SetSharedPreferenceMode (global::Java.Lang.Integer p0)
		{
			// Lazy lookup.
			if (id_setSharedPreferenceMode_Ljava_lang_Integer_ == IntPtr.Zero)
				id_setSharedPreferenceMode_Ljava_lang_Integer_ = JNIEnv.GetMethodID (class_ref, "setSharedPreferenceMode", "(Ljava/lang/Integer;)V");
			// Passes the Integer handle under the threshold rule; the matching getter returns a
			// primitive int.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setSharedPreferenceMode_Ljava_lang_Integer_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setSharedPreferenceMode_Ljava_lang_Integer_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for setSharedPreferenceName, a string setter paired with the
		/// sharedPreferencesName getter.
		/// </summary>
		static Delegate cb_setSharedPreferenceName_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, built on first request.
		/// </summary>
		static Delegate GetSetSharedPreferenceName_Ljava_lang_String_Handler ()
		{
			if (cb_setSharedPreferenceName_Ljava_lang_String_ == null)
				cb_setSharedPreferenceName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSharedPreferenceName_Ljava_lang_String_);
			return cb_setSharedPreferenceName_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies Java's string argument and forwards it.
		/// </summary>
		static void n_SetSharedPreferenceName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming reference is not released here.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetSharedPreferenceName (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setSharedPreferenceName.
		/// </summary>
		static IntPtr id_setSharedPreferenceName_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setSharedPreferenceName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setSharedPreferenceName", "(Ljava/lang/String;)V", "GetSetSharedPreferenceName_Ljava_lang_String_Handler")]
		public virtual unsafe void SetSharedPreferenceName (string p0)
		{
			// One lookup per process.
			if (id_setSharedPreferenceName_Ljava_lang_String_ == IntPtr.Zero)
				id_setSharedPreferenceName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setSharedPreferenceName", "(Ljava/lang/String;)V");
			// Creates a temporary Java string from p0.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setSharedPreferenceName_Ljava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setSharedPreferenceName_Ljava_lang_String_, new JValue (native_p0));
			// Releases the temporary string after the Java call.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Delegate cache for setSocketTimeout, an Integer setter.
		/// </summary>
		static Delegate cb_setSocketTimeout_Ljava_lang_Integer_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, lazily created.
		/// </summary>
		static Delegate GetSetSocketTimeout_Ljava_lang_Integer_Handler ()
		{
			if (cb_setSocketTimeout_Ljava_lang_Integer_ == null)
				cb_setSocketTimeout_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSocketTimeout_Ljava_lang_Integer_);
			return cb_setSocketTimeout_Ljava_lang_Integer_;
		}

		/// <summary>
		/// Wraps Java's Integer argument and forwards it to SetSocketTimeout.
		/// </summary>
		static void n_SetSocketTimeout_Ljava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			// Ownership of the argument stays with the caller.
			global::Java.Lang.Integer p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetSocketTimeout (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for setSocketTimeout.
		/// </summary>
		static IntPtr id_setSocketTimeout_Ljava_lang_Integer_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='setSocketTimeout' and count(parameter)=1 and parameter[1][@type='java.lang.Integer']]"
		[Register ("setSocketTimeout", "(Ljava/lang/Integer;)V", "GetSetSocketTimeout_Ljava_lang_Integer_Handler")]
		public virtual unsafe void SetSocketTimeout (global::Java.Lang.Integer p0)
		{
			// First-call lookup.
			if (id_setSocketTimeout_Ljava_lang_Integer_ == IntPtr.Zero)
				id_setSocketTimeout_Ljava_lang_Integer_ = JNIEnv.GetMethodID (class_ref, "setSocketTimeout", "(Ljava/lang/Integer;)V");
			// Passes the Integer object's handle; SocketTimeout below reads the value back as a
			// primitive int.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setSocketTimeout_Ljava_lang_Integer_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setSocketTimeout_Ljava_lang_Integer_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for sharedPreferencesMode, an int getter.
		/// </summary>
		static Delegate cb_sharedPreferencesMode;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, created once.
		/// </summary>
		static Delegate GetSharedPreferencesModeHandler ()
		{
			if (cb_sharedPreferencesMode == null)
				cb_sharedPreferencesMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SharedPreferencesMode);
			return cb_sharedPreferencesMode;
		}

		/// <summary>
		/// Returns the managed SharedPreferencesMode() int to Java.
		/// </summary>
		static int n_SharedPreferencesMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SharedPreferencesMode ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for sharedPreferencesMode, signature ()I.
		/// </summary>
		static IntPtr id_sharedPreferencesMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='sharedPreferencesMode' and count(parameter)=0]"
		[Register ("sharedPreferencesMode", "()I", "GetSharedPreferencesModeHandler")]
		public virtual unsafe int SharedPreferencesMode ()
		{
			// Lazy lookup.
			if (id_sharedPreferencesMode == IntPtr.Zero)
				id_sharedPreferencesMode = JNIEnv.GetMethodID (class_ref, "sharedPreferencesMode", "()I");
			// The int comes back directly; subclasses call nonvirtually.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_sharedPreferencesMode);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_sharedPreferencesMode);
		}

		/// <summary>
		/// Delegate cache for sharedPreferencesName, a string getter.
		/// </summary>
		static Delegate cb_sharedPreferencesName;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, built on first request.
		/// </summary>
		static Delegate GetSharedPreferencesNameHandler ()
		{
			if (cb_sharedPreferencesName == null)
				cb_sharedPreferencesName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_SharedPreferencesName);
			return cb_sharedPreferencesName;
		}

		/// <summary>
		/// Returns the managed name as a newly created Java string.
		/// </summary>
		static IntPtr n_SharedPreferencesName (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SharedPreferencesName ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for sharedPreferencesName.
		/// </summary>
		static IntPtr id_sharedPreferencesName;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='sharedPreferencesName' and count(parameter)=0]"
		[Register ("sharedPreferencesName", "()Ljava/lang/String;", "GetSharedPreferencesNameHandler")]
		public virtual global::System.String SharedPreferencesName ()
		{
			// One-time lookup.
			if (id_sharedPreferencesName == IntPtr.Zero)
				id_sharedPreferencesName = JNIEnv.GetMethodID (class_ref, "sharedPreferencesName", "()Ljava/lang/String;");
			// GetString copies the result and releases the local reference through
			// TransferLocalRef.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_sharedPreferencesName), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_sharedPreferencesName), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for socketTimeout, the last int getter in the class.
		/// </summary>
		static Delegate cb_socketTimeout;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter, lazily created.
		/// </summary>
		static Delegate GetSocketTimeoutHandler ()
		{
			if (cb_socketTimeout == null)
				cb_socketTimeout = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SocketTimeout);
			return cb_socketTimeout;
		}

		/// <summary>
		/// Returns the managed SocketTimeout() int to Java.
		/// </summary>
		static int n_SocketTimeout (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Acra.ACRAConfiguration __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ACRAConfiguration> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SocketTimeout ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI ID for socketTimeout, signature ()I.
		/// </summary>
		static IntPtr id_socketTimeout;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra']/class[@name='ACRAConfiguration']/method[@name='socketTimeout' and count(parameter)=0]"
		[Register ("socketTimeout", "()I", "GetSocketTimeoutHandler")]
		public virtual unsafe int SocketTimeout ()
		{
			// First-call lookup against class_ref.
			if (id_socketTimeout == IntPtr.Zero)
				id_socketTimeout = JNIEnv.GetMethodID (class_ref, "socketTimeout", "()I");
			// Threshold dispatch returning the raw int; like the other primitive getters, it
			// creates no local reference.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_socketTimeout);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_socketTimeout);
		}

	}
}
