/*
 * Exposes the Java class org/acra/ErrorReporter to managed code and lets Java call back into
 * managed overrides of its instance methods. Each Java method has three parts that work together:
 * a cached method ID, a public virtual wrapper that turns managed arguments into JNI values and
 * calls the Java method, and a static n_ entry point whose cached delegate is named in the
 * Register attribute so Java can reach the managed virtual method. All lookups share the class
 * handle in java_class_handle, and each method ID is resolved on first use and then reused. Every
 * wrapper compares the runtime type with ThresholdType to choose virtual or nonvirtual JNI
 * dispatch, so calls from managed subclasses do not loop back into themselves.
 */
using System;
using Android.Runtime;

namespace Org.Acra
{
    /// <summary>
    /// Ties this managed type to the Java class name. DoNotGenerateAcw=true keeps a Java wrapper
    /// class from being produced for this type, because org/acra/ErrorReporter already exists on
    /// the Java side.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("org/acra/ErrorReporter", DoNotGenerateAcw=true)]
    public class ErrorReporter : global::Java.Lang.Object, global::Java.Lang.Thread.IUncaughtExceptionHandler
    {

        /// <summary>
        /// Holds the class handle once it is found. It starts as IntPtr.Zero, and FindClass fills
        /// it through the ref parameter, so the Java class is looked up only once. The new modifier
        /// hides the base member of the same name.
        /// </summary>
        internal static new IntPtr java_class_handle;
        /// <summary>
        /// Every GetMethodID call and the ThresholdClass property read the class through here. The
        /// first access resolves the class, and later accesses return the cached handle.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("org/acra/ErrorReporter", ref java_class_handle);
            }
        }

        /// <summary>
        /// The nonvirtual call path passes this as the class whose method body runs. Returning
        /// org/acra/ErrorReporter, not the object's runtime class, pins those calls to this class's
        /// Java implementation.
        /// </summary>
        protected override System.IntPtr ThresholdClass {
            get { return class_ref; }
        }

        /// <summary>
        /// Each wrapper compares this with GetType(). When they are equal, the object is a plain
        /// ErrorReporter, and an ordinary virtual JNI call cannot come back into managed code.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return typeof (ErrorReporter); }
        }

        /// <summary>
        /// Wraps a Java object that already exists instead of creating one. The transfer value
        /// tells the base class whether it takes over javaReference (for example TransferLocalRef)
        /// or leaves it with the caller (DoNotTransfer). The only public route to an object shown
        /// here is Instance.
        /// </summary>
        protected ErrorReporter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Method ID of the static Java getInstance. It stays IntPtr.Zero until the first read of
        /// Instance.
        /// </summary>
        static IntPtr id_getInstance;
        /// <summary>
        /// Each read calls the Java static method again; on the managed side only the method ID is
        /// cached. The returned local reference goes to GetObject with TransferLocalRef, so the
        /// resulting wrapper owns it and the caller has nothing to delete.
        /// </summary>
        public static global::Org.Acra.ErrorReporter Instance {
            [Register ("getInstance", "()Lorg/acra/ErrorReporter;", "GetGetInstanceHandler")]
            get {
                if (id_getInstance == IntPtr.Zero)
                    id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lorg/acra/ErrorReporter;");
                return global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (JNIEnv.CallStaticObjectMethod(class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate cache for calls from Java to addCustomData on a managed subclass. It stays null
        /// until the runtime asks for the handler.
        /// </summary>
        static Delegate cb_addCustomData_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// The Register attribute on AddCustomData names this method, and the runtime finds it by
        /// that name when a Java subclass needs a native body for addCustomData. The delegate is
        /// built once and the same instance is returned on every call. The static field keeps it
        /// reachable, so it is not collected while Java may still call through it.
        /// </summary>
        static Delegate GetAddCustomData_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            // The Action's parameters are the JNI environment, the receiving object, then one
            // pointer for each Java argument, here key and value.
            if (cb_addCustomData_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_addCustomData_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddCustomData_Ljava_lang_String_Ljava_lang_String_);
            return cb_addCustomData_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point called from Java. Every reference is borrowed from the Java caller's frame,
        /// which is why DoNotTransfer is used throughout: no ownership is taken, and Java releases
        /// the references when the native call returns.
        /// </summary>
        static void n_AddCustomData_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Org.Acra.ErrorReporter __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (native__this, JniHandleOwnership.DoNotTransfer);
            // GetString copies the Java string into a new managed string, so p0 and p1 stay valid
            // after the borrowed references are gone.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            // This is a virtual call, so a managed override runs if there is one. A subclass
            // without an override reaches the base AddCustomData, which takes the nonvirtual
            // branch and runs the Java body instead of re-entering this method.
            __this.AddCustomData (p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID of addCustomData(String,String), resolved against class_ref. It therefore
        /// names ErrorReporter's own method and works for both the virtual and the nonvirtual call.
        /// </summary>
        static IntPtr id_addCustomData_Ljava_lang_String_Ljava_lang_String_;
        [Register ("addCustomData", "(Ljava/lang/String;Ljava/lang/String;)V", "GetAddCustomData_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual void AddCustomData (string p0, string p1)
        {
            // The check and the store are not locked. Two threads making the first call at the
            // same time each look up the ID, and both get the same value.
            if (id_addCustomData_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_addCustomData_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "addCustomData", "(Ljava/lang/String;Ljava/lang/String;)V");
            // NewString creates Java strings as JNI local references. They are deleted explicitly
            // below, because local references stay alive until the current native frame ends, and
            // many calls in a row would otherwise keep one pair per call.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = JNIEnv.NewString (p1);
            // Example: for a plain ErrorReporter, GetType() equals typeof(ErrorReporter), and
            // CallVoidMethod dispatches virtually on the Java object. For a managed subclass,
            // whose Java peer overrides addCustomData to call n_AddCustomData..., a virtual call
            // would return to this managed method and recurse. CallNonvirtualVoidMethod with
            // ThresholdClass runs ErrorReporter's Java body directly instead.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_addCustomData_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_addCustomData_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1));
            // The deletes must come after the call, because the Java method reads both strings
            // while it runs.
            JNIEnv.DeleteLocalRef (native_p0);
            JNIEnv.DeleteLocalRef (native_p1);
        }

        /// <summary>
        /// Delegate cache for the Java-to-managed path of addReportSender. It stays null until the
        /// runtime first asks for it.
        /// </summary>
        static Delegate cb_addReportSender_Lorg_acra_sender_ReportSender_;
#pragma warning disable 0169
        /// <summary>
        /// Resolved by name from the Register attribute on AddReportSender. It creates the delegate
        /// on the first request and returns the cached one afterwards.
        /// </summary>
        static Delegate GetAddReportSender_Lorg_acra_sender_ReportSender_Handler ()
        {
            if (cb_addReportSender_Lorg_acra_sender_ReportSender_ == null)
                cb_addReportSender_Lorg_acra_sender_ReportSender_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddReportSender_Lorg_acra_sender_ReportSender_);
            return cb_addReportSender_Lorg_acra_sender_ReportSender_;
        }

        /// <summary>
        /// Java passes the sender as a raw reference. It is looked up with DoNotTransfer, so the
        /// Java caller keeps ownership.
        /// </summary>
        static void n_AddReportSender_Lorg_acra_sender_ReportSender_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Org.Acra.ErrorReporter __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (native__this, JniHandleOwnership.DoNotTransfer);
            // GetObject returns the sender as IReportSender, so a managed implementation or a
            // wrapper around a Java one both reach AddReportSender the same way.
            global::Org.Acra.Sender.IReportSender p0 = global::Java.Lang.Object.GetObject<global::Org.Acra.Sender.IReportSender> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.AddReportSender (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID for addReportSender. Its JNI signature takes one org/acra/sender/ReportSender
        /// and returns void.
        /// </summary>
        static IntPtr id_addReportSender_Lorg_acra_sender_ReportSender_;
        [Register ("addReportSender", "(Lorg/acra/sender/ReportSender;)V", "GetAddReportSender_Lorg_acra_sender_ReportSender_Handler")]
        public virtual void AddReportSender (global::Org.Acra.Sender.IReportSender p0)
        {
            // The ID is resolved lazily on the first call and reused by both dispatch branches
            // below.
            if (id_addReportSender_Lorg_acra_sender_ReportSender_ == IntPtr.Zero)
                id_addReportSender_Lorg_acra_sender_ReportSender_ = JNIEnv.GetMethodID (class_ref, "addReportSender", "(Lorg/acra/sender/ReportSender;)V");
            // The sender goes into JValue through its existing Java handle. No new local reference
            // is created, so unlike the string wrappers there is nothing to delete afterwards.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_addReportSender_Lorg_acra_sender_ReportSender_, new JValue (p0));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_addReportSender_Lorg_acra_sender_ReportSender_, new JValue (p0));
        }

        /// <summary>
        /// Delegate cache for checkReportsOnApplicationStart. The method takes no arguments, so the
        /// delegate has only the environment and receiver parameters.
        /// </summary>
        static Delegate cb_checkReportsOnApplicationStart;
#pragma warning disable 0169
        /// <summary>
        /// Called by the runtime through the name in the Register attribute. Only the first call
        /// creates the delegate.
        /// </summary>
        static Delegate GetCheckReportsOnApplicationStartHandler ()
        {
            if (cb_checkReportsOnApplicationStart == null)
                cb_checkReportsOnApplicationStart = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_CheckReportsOnApplicationStart);
            return cb_checkReportsOnApplicationStart;
        }

        /// <summary>
        /// With no arguments to convert, this only finds the managed wrapper for the Java object
        /// and forwards the call.
        /// </summary>
        static void n_CheckReportsOnApplicationStart (IntPtr jnienv, IntPtr native__this)
        {
            global::Org.Acra.ErrorReporter __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (native__this, JniHandleOwnership.DoNotTransfer);
            __this.CheckReportsOnApplicationStart ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID for the ()V signature, meaning no parameters and a void result.
        /// </summary>
        static IntPtr id_checkReportsOnApplicationStart;
        [Register ("checkReportsOnApplicationStart", "()V", "GetCheckReportsOnApplicationStartHandler")]
        public virtual void CheckReportsOnApplicationStart ()
        {
            // The ID is looked up on the first call. The call below carries only the object handle
            // and the method ID.
            if (id_checkReportsOnApplicationStart == IntPtr.Zero)
                id_checkReportsOnApplicationStart = JNIEnv.GetMethodID (class_ref, "checkReportsOnApplicationStart", "()V");
            // Same exact-type test as the other wrappers. A subclass instance takes the nonvirtual
            // branch, so the Java implementation runs instead of a managed override.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_checkReportsOnApplicationStart);
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_checkReportsOnApplicationStart);
        }

        /// <summary>
        /// Delegate cache for getCustomData. It is a Func because the Java method returns a value.
        /// </summary>
        static Delegate cb_getCustomData_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// The last type parameter of the Func is the returned Java string reference; the first
        /// three are environment, receiver and key.
        /// </summary>
        static Delegate GetGetCustomData_Ljava_lang_String_Handler ()
        {
            if (cb_getCustomData_Ljava_lang_String_ == null)
                cb_getCustomData_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetCustomData_Ljava_lang_String_);
            return cb_getCustomData_Ljava_lang_String_;
        }

        /// <summary>
        /// Return path to Java: the managed result becomes a new Java string, and that reference is
        /// the native method's return value.
        /// </summary>
        static IntPtr n_GetCustomData_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Org.Acra.ErrorReporter __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // This reference is not deleted here, because Java receives it as the result and its
            // lifetime belongs to the calling Java frame.
            IntPtr __ret = JNIEnv.NewString (__this.GetCustomData (p0));
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID for getCustomData(String) returning String. It is resolved against class_ref,
        /// like every other ID here.
        /// </summary>
        static IntPtr id_getCustomData_Ljava_lang_String_;
        [Register ("getCustomData", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetCustomData_Ljava_lang_String_Handler")]
        public virtual string GetCustomData (string p0)
        {
            // The ID is looked up on the first use and then cached.
            if (id_getCustomData_Ljava_lang_String_ == IntPtr.Zero)
                id_getCustomData_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getCustomData", "(Ljava/lang/String;)Ljava/lang/String;");
            // The key is made into a JNI local reference, which stays alive through the call and
            // is deleted once the result has been read.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            string __ret;
            // CallObjectMethod returns a local reference to the Java result. GetString with
            // TransferLocalRef copies it into a managed string and releases the reference, so
            // __ret holds no JNI state.
            if (GetType () == ThresholdType)
                __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCustomData_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
            else
                __ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getCustomData_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
            // The key's reference is deleted only after GetString has finished, because the call
            // had to complete before it could go.
            JNIEnv.DeleteLocalRef (native_p0);
            return __ret;
        }

        /// <summary>
        /// Delegate cache for the one-argument handleException. The two overloads keep separate
        /// caches, IDs and n_ methods, because Java tells them apart only by signature.
        /// </summary>
        static Delegate cb_handleException_Ljava_lang_Throwable_;
#pragma warning disable 0169
        /// <summary>
        /// Resolved by name from the Register attribute on the one-argument HandleException. It is
        /// built on the first request.
        /// </summary>
        static Delegate GetHandleException_Ljava_lang_Throwable_Handler ()
        {
            if (cb_handleException_Ljava_lang_Throwable_ == null)
                cb_handleException_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_HandleException_Ljava_lang_Throwable_);
            return cb_handleException_Ljava_lang_Throwable_;
        }

        /// <summary>
        /// Java hands over the Throwable as a borrowed reference. GetObject wraps it as
        /// Java.Lang.Throwable without taking ownership.
        /// </summary>
        static void n_HandleException_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Org.Acra.ErrorReporter __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Lang.Throwable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.HandleException (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// ID for handleException with the signature (Ljava/lang/Throwable;)V. It is separate from
        /// the (Ljava/lang/Throwable;Z)V ID below, and using one in place of the other would select
        /// the wrong Java overload.
        /// </summary>
        static IntPtr id_handleException_Ljava_lang_Throwable_;
        [Register ("handleException", "(Ljava/lang/Throwable;)V", "GetHandleException_Ljava_lang_Throwable_Handler")]
        public virtual void HandleException (global::Java.Lang.Throwable p0)
        {
            // The one-argument ID is resolved lazily, independently of the two-argument one.
            if (id_handleException_Ljava_lang_Throwable_ == IntPtr.Zero)
                id_handleException_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "handleException", "(Ljava/lang/Throwable;)V");
            // The Throwable goes over through its existing handle, so there is no local reference
            // to clean up afterwards.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_handleException_Ljava_lang_Throwable_, new JValue (p0));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_handleException_Ljava_lang_Throwable_, new JValue (p0));
        }

        /// <summary>
        /// Z in the name is the JNI code for a Java boolean. It matches the bool p1 of the
        /// two-argument overload.
        /// </summary>
        static Delegate cb_handleException_Ljava_lang_Throwable_Z;
#pragma warning disable 0169
        /// <summary>
        /// Returns the cached delegate for the boolean overload, building it on the runtime's first
        /// request.
        /// </summary>
        static Delegate GetHandleException_Ljava_lang_Throwable_ZHandler ()
        {
            if (cb_handleException_Ljava_lang_Throwable_Z == null)
                cb_handleException_Ljava_lang_Throwable_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_HandleException_Ljava_lang_Throwable_Z);
            return cb_handleException_Ljava_lang_Throwable_Z;
        }

        /// <summary>
        /// p1 arrives as a plain value, not a reference, so unlike p0 it needs no GetObject lookup.
        /// </summary>
        static void n_HandleException_Ljava_lang_Throwable_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
        {
            global::Org.Acra.ErrorReporter __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Lang.Throwable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.HandleException (p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// ID for handleException(Throwable, boolean). It is looked up by the same name as the
        /// one-argument overload but with a different signature.
        /// </summary>
        static IntPtr id_handleException_Ljava_lang_Throwable_Z;
        [Register ("handleException", "(Ljava/lang/Throwable;Z)V", "GetHandleException_Ljava_lang_Throwable_ZHandler")]
        public virtual void HandleException (global::Java.Lang.Throwable p0, bool p1)
        {
            // The first call resolves this ID. The call to the one-argument overload has a
            // separate cache and does not fill it.
            if (id_handleException_Ljava_lang_Throwable_Z == IntPtr.Zero)
                id_handleException_Ljava_lang_Throwable_Z = JNIEnv.GetMethodID (class_ref, "handleException", "(Ljava/lang/Throwable;Z)V");
            // JValue(bool) passes p1 as a JNI boolean next to the Throwable handle, in Java
            // parameter order.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_handleException_Ljava_lang_Throwable_Z, new JValue (p0), new JValue (p1));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_handleException_Ljava_lang_Throwable_Z, new JValue (p0), new JValue (p1));
        }

        /// <summary>
        /// Delegate cache for handleSilentException. Its shape matches the one-argument
        /// HandleException, but it is bound to a different Java method name.
        /// </summary>
        static Delegate cb_handleSilentException_Ljava_lang_Throwable_;
#pragma warning disable 0169
        /// <summary>
        /// Resolved by the name given in the Register attribute on HandleSilentException.
        /// </summary>
        static Delegate GetHandleSilentException_Ljava_lang_Throwable_Handler ()
        {
            if (cb_handleSilentException_Ljava_lang_Throwable_ == null)
                cb_handleSilentException_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_HandleSilentException_Ljava_lang_Throwable_);
            return cb_handleSilentException_Ljava_lang_Throwable_;
        }

        /// <summary>
        /// Wraps the borrowed Throwable reference and forwards it to the managed virtual method.
        /// </summary>
        static void n_HandleSilentException_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Org.Acra.ErrorReporter __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Lang.Throwable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.HandleSilentException (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID for handleSilentException. Only the method name in GetMethodID separates this
        /// call from the one-argument handleException.
        /// </summary>
        static IntPtr id_handleSilentException_Ljava_lang_Throwable_;
        [Register ("handleSilentException", "(Ljava/lang/Throwable;)V", "GetHandleSilentException_Ljava_lang_Throwable_Handler")]
        public virtual void HandleSilentException (global::Java.Lang.Throwable p0)
        {
            // Looked up once and cached for later calls.
            if (id_handleSilentException_Ljava_lang_Throwable_ == IntPtr.Zero)
                id_handleSilentException_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "handleSilentException", "(Ljava/lang/Throwable;)V");
            // Same dispatch choice as the other wrappers. The Throwable's own handle is the single
            // argument.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_handleSilentException_Ljava_lang_Throwable_, new JValue (p0));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_handleSilentException_Ljava_lang_Throwable_, new JValue (p0));
        }

        /// <summary>
        /// Delegate cache for putCustomData. The Java method takes two strings and returns one, so
        /// the delegate is a Func.
        /// </summary>
        static Delegate cb_putCustomData_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// The Func's five IntPtr types are environment, receiver, key, value and, last, the
        /// returned string reference.
        /// </summary>
        static Delegate GetPutCustomData_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_putCustomData_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_putCustomData_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_PutCustomData_Ljava_lang_String_Ljava_lang_String_);
            return cb_putCustomData_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Both Java strings are copied into managed strings before the managed PutCustomData runs.
        /// </summary>
        static IntPtr n_PutCustomData_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Org.Acra.ErrorReporter __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            // The managed return value becomes a new Java string, which Java receives as the
            // method result.
            IntPtr __ret = JNIEnv.NewString (__this.PutCustomData (p0, p1));
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID for putCustomData(String,String) returning String.
        /// </summary>
        static IntPtr id_putCustomData_Ljava_lang_String_Ljava_lang_String_;
        [Register ("putCustomData", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetPutCustomData_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual string PutCustomData (string p0, string p1)
        {
            // Resolved on the first call and reused afterwards.
            if (id_putCustomData_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_putCustomData_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "putCustomData", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;");
            // Both arguments become local references. They stay alive through the call and are
            // deleted once the result has been read.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = JNIEnv.NewString (p1);
            string __ret;
            // The Java result comes back as a local reference. GetString with TransferLocalRef
            // copies it to managed code and releases it in one step.
            if (GetType () == ThresholdType)
                __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_putCustomData_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
            else
                __ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_putCustomData_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
            // Both argument references are deleted after the result has been turned into a managed
            // string.
            JNIEnv.DeleteLocalRef (native_p0);
            JNIEnv.DeleteLocalRef (native_p1);
            return __ret;
        }

        /// <summary>
        /// Delegate cache for removeAllReportSenders, which takes no arguments.
        /// </summary>
        static Delegate cb_removeAllReportSenders;
#pragma warning disable 0169
        /// <summary>
        /// Created on the first request from the runtime and returned from the cache afterwards.
        /// </summary>
        static Delegate GetRemoveAllReportSendersHandler ()
        {
            if (cb_removeAllReportSenders == null)
                cb_removeAllReportSenders = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RemoveAllReportSenders);
            return cb_removeAllReportSenders;
        }

        /// <summary>
        /// Only resolves the managed wrapper for the Java object and forwards the call.
        /// </summary>
        static void n_RemoveAllReportSenders (IntPtr jnienv, IntPtr native__this)
        {
            global::Org.Acra.ErrorReporter __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (native__this, JniHandleOwnership.DoNotTransfer);
            __this.RemoveAllReportSenders ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID for removeAllReportSenders with the ()V signature.
        /// </summary>
        static IntPtr id_removeAllReportSenders;
        [Register ("removeAllReportSenders", "()V", "GetRemoveAllReportSendersHandler")]
        public virtual void RemoveAllReportSenders ()
        {
            // The ID is resolved once. The call carries only the handle and the method ID.
            if (id_removeAllReportSenders == IntPtr.Zero)
                id_removeAllReportSenders = JNIEnv.GetMethodID (class_ref, "removeAllReportSenders", "()V");
            // An exact ErrorReporter dispatches virtually. A managed subclass is routed to the
            // Java implementation through the nonvirtual call.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_removeAllReportSenders);
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_removeAllReportSenders);
        }

        /// <summary>
        /// Delegate cache for removeCustomData. It returns a string, so the delegate is a Func.
        /// </summary>
        static Delegate cb_removeCustomData_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Returns the cached Func built from n_RemoveCustomData..., creating it on the first
        /// request.
        /// </summary>
        static Delegate GetRemoveCustomData_Ljava_lang_String_Handler ()
        {
            if (cb_removeCustomData_Ljava_lang_String_ == null)
                cb_removeCustomData_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_RemoveCustomData_Ljava_lang_String_);
            return cb_removeCustomData_Ljava_lang_String_;
        }

        /// <summary>
        /// Copies the key into a managed string, runs the managed method, and returns its result to
        /// Java as a new Java string.
        /// </summary>
        static IntPtr n_RemoveCustomData_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Org.Acra.ErrorReporter __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.NewString (__this.RemoveCustomData (p0));
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID for removeCustomData(String) returning String.
        /// </summary>
        static IntPtr id_removeCustomData_Ljava_lang_String_;
        [Register ("removeCustomData", "(Ljava/lang/String;)Ljava/lang/String;", "GetRemoveCustomData_Ljava_lang_String_Handler")]
        public virtual string RemoveCustomData (string p0)
        {
            // Looked up lazily and cached in the static field.
            if (id_removeCustomData_Ljava_lang_String_ == IntPtr.Zero)
                id_removeCustomData_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "removeCustomData", "(Ljava/lang/String;)Ljava/lang/String;");
            // The key's local reference must stay valid until the Java call has returned.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            string __ret;
            // The result reference is transferred to GetString, which copies and releases it, so
            // the managed string is all that remains.
            if (GetType () == ThresholdType)
                __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_removeCustomData_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
            else
                __ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_removeCustomData_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
            // The argument reference is freed after the result has been copied, before returning.
            JNIEnv.DeleteLocalRef (native_p0);
            return __ret;
        }

        /// <summary>
        /// Delegate cache for removeReportSender.
        /// </summary>
        static Delegate cb_removeReportSender_Lorg_acra_sender_ReportSender_;
#pragma warning disable 0169
        /// <summary>
        /// Found through the Register attribute on RemoveReportSender and built only once.
        /// </summary>
        static Delegate GetRemoveReportSender_Lorg_acra_sender_ReportSender_Handler ()
        {
            if (cb_removeReportSender_Lorg_acra_sender_ReportSender_ == null)
                cb_removeReportSender_Lorg_acra_sender_ReportSender_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveReportSender_Lorg_acra_sender_ReportSender_);
            return cb_removeReportSender_Lorg_acra_sender_ReportSender_;
        }

        /// <summary>
        /// The sender reference is borrowed from Java and wrapped as IReportSender without taking
        /// ownership.
        /// </summary>
        static void n_RemoveReportSender_Lorg_acra_sender_ReportSender_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Org.Acra.ErrorReporter __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (native__this, JniHandleOwnership.DoNotTransfer);
            global::Org.Acra.Sender.IReportSender p0 = global::Java.Lang.Object.GetObject<global::Org.Acra.Sender.IReportSender> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.RemoveReportSender (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID for removeReportSender(ReportSender).
        /// </summary>
        static IntPtr id_removeReportSender_Lorg_acra_sender_ReportSender_;
        [Register ("removeReportSender", "(Lorg/acra/sender/ReportSender;)V", "GetRemoveReportSender_Lorg_acra_sender_ReportSender_Handler")]
        public virtual void RemoveReportSender (global::Org.Acra.Sender.IReportSender p0)
        {
            // Resolved on the first call. Later calls reuse the cached ID.
            if (id_removeReportSender_Lorg_acra_sender_ReportSender_ == IntPtr.Zero)
                id_removeReportSender_Lorg_acra_sender_ReportSender_ = JNIEnv.GetMethodID (class_ref, "removeReportSender", "(Lorg/acra/sender/ReportSender;)V");
            // The sender is passed through its own handle inside JValue, so no local reference
            // needs deleting.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_removeReportSender_Lorg_acra_sender_ReportSender_, new JValue (p0));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_removeReportSender_Lorg_acra_sender_ReportSender_, new JValue (p0));
        }

        /// <summary>
        /// Delegate cache for removeReportSenders, whose single argument is a java.lang.Class.
        /// </summary>
        static Delegate cb_removeReportSenders_Ljava_lang_Class_;
#pragma warning disable 0169
        /// <summary>
        /// Returns the cached delegate, creating it on the runtime's first request.
        /// </summary>
        static Delegate GetRemoveReportSenders_Ljava_lang_Class_Handler ()
        {
            if (cb_removeReportSenders_Ljava_lang_Class_ == null)
                cb_removeReportSenders_Ljava_lang_Class_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveReportSenders_Ljava_lang_Class_);
            return cb_removeReportSenders_Ljava_lang_Class_;
        }

        /// <summary>
        /// The argument is wrapped as Java.Lang.Class, a Java class object, not a managed
        /// System.Type.
        /// </summary>
        static void n_RemoveReportSenders_Ljava_lang_Class_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Org.Acra.ErrorReporter __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Lang.Class p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.RemoveReportSenders (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID for removeReportSenders(Class). Callers must pass a Java Class, because that
        /// is what the JNI signature declares.
        /// </summary>
        static IntPtr id_removeReportSenders_Ljava_lang_Class_;
        [Register ("removeReportSenders", "(Ljava/lang/Class;)V", "GetRemoveReportSenders_Ljava_lang_Class_Handler")]
        public virtual void RemoveReportSenders (global::Java.Lang.Class p0)
        {
            // Looked up once per process through class_ref.
            if (id_removeReportSenders_Ljava_lang_Class_ == IntPtr.Zero)
                id_removeReportSenders_Ljava_lang_Class_ = JNIEnv.GetMethodID (class_ref, "removeReportSenders", "(Ljava/lang/Class;)V");
            // The Class object's handle goes straight into JValue. The usual exact-type test picks
            // the dispatch path.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_removeReportSenders_Ljava_lang_Class_, new JValue (p0));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_removeReportSenders_Ljava_lang_Class_, new JValue (p0));
        }

        /// <summary>
        /// Delegate cache for setDefaultReportSenders, which has no arguments.
        /// </summary>
        static Delegate cb_setDefaultReportSenders;
#pragma warning disable 0169
        /// <summary>
        /// Created lazily by the runtime through the name in the Register attribute.
        /// </summary>
        static Delegate GetSetDefaultReportSendersHandler ()
        {
            if (cb_setDefaultReportSenders == null)
                cb_setDefaultReportSenders = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetDefaultReportSenders);
            return cb_setDefaultReportSenders;
        }

        /// <summary>
        /// Forwards the call from Java to the managed virtual SetDefaultReportSenders.
        /// </summary>
        static void n_SetDefaultReportSenders (IntPtr jnienv, IntPtr native__this)
        {
            global::Org.Acra.ErrorReporter __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetDefaultReportSenders ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID for setDefaultReportSenders with the ()V signature.
        /// </summary>
        static IntPtr id_setDefaultReportSenders;
        [Register ("setDefaultReportSenders", "()V", "GetSetDefaultReportSendersHandler")]
        public virtual void SetDefaultReportSenders ()
        {
            // The ID is resolved on the first call and cached for every later call.
            if (id_setDefaultReportSenders == IntPtr.Zero)
                id_setDefaultReportSenders = JNIEnv.GetMethodID (class_ref, "setDefaultReportSenders", "()V");
            // Nothing is converted here. The call sends only the object handle and the method ID.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_setDefaultReportSenders);
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setDefaultReportSenders);
        }

        /// <summary>
        /// Delegate cache for setEnabled. Z marks its single Java boolean parameter.
        /// </summary>
        static Delegate cb_setEnabled_Z;
#pragma warning disable 0169
        /// <summary>
        /// Builds the Action taking a bool on the first request and returns the cached one after
        /// that.
        /// </summary>
        static Delegate GetSetEnabled_ZHandler ()
        {
            if (cb_setEnabled_Z == null)
                cb_setEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetEnabled_Z);
            return cb_setEnabled_Z;
        }

        /// <summary>
        /// p0 arrives as a value, so only the receiver needs a GetObject lookup.
        /// </summary>
        static void n_SetEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            global::Org.Acra.ErrorReporter __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetEnabled (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID for setEnabled(boolean) with the (Z)V signature.
        /// </summary>
        static IntPtr id_setEnabled_Z;
        [Register ("setEnabled", "(Z)V", "GetSetEnabled_ZHandler")]
        public virtual void SetEnabled (bool p0)
        {
            // Resolved lazily on the first call to SetEnabled.
            if (id_setEnabled_Z == IntPtr.Zero)
                id_setEnabled_Z = JNIEnv.GetMethodID (class_ref, "setEnabled", "(Z)V");
            // JValue(bool) passes p0 as a JNI boolean. No references are created, so nothing needs
            // cleanup.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_setEnabled_Z, new JValue (p0));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setEnabled_Z, new JValue (p0));
        }

        /// <summary>
        /// Delegate cache for setReportSender.
        /// </summary>
        static Delegate cb_setReportSender_Lorg_acra_sender_ReportSender_;
#pragma warning disable 0169
        /// <summary>
        /// Resolved by name from the Register attribute on SetReportSender and created once.
        /// </summary>
        static Delegate GetSetReportSender_Lorg_acra_sender_ReportSender_Handler ()
        {
            if (cb_setReportSender_Lorg_acra_sender_ReportSender_ == null)
                cb_setReportSender_Lorg_acra_sender_ReportSender_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetReportSender_Lorg_acra_sender_ReportSender_);
            return cb_setReportSender_Lorg_acra_sender_ReportSender_;
        }

        /// <summary>
        /// Wraps the borrowed sender reference as IReportSender and passes it to the managed
        /// virtual SetReportSender.
        /// </summary>
        static void n_SetReportSender_Lorg_acra_sender_ReportSender_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Org.Acra.ErrorReporter __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (native__this, JniHandleOwnership.DoNotTransfer);
            global::Org.Acra.Sender.IReportSender p0 = global::Java.Lang.Object.GetObject<global::Org.Acra.Sender.IReportSender> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetReportSender (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID for setReportSender(ReportSender). It is separate from the addReportSender and
        /// removeReportSender IDs, although all three take the same argument type.
        /// </summary>
        static IntPtr id_setReportSender_Lorg_acra_sender_ReportSender_;
        [Register ("setReportSender", "(Lorg/acra/sender/ReportSender;)V", "GetSetReportSender_Lorg_acra_sender_ReportSender_Handler")]
        public virtual void SetReportSender (global::Org.Acra.Sender.IReportSender p0)
        {
            // The first call resolves the ID, and later calls reuse it.
            if (id_setReportSender_Lorg_acra_sender_ReportSender_ == IntPtr.Zero)
                id_setReportSender_Lorg_acra_sender_ReportSender_ = JNIEnv.GetMethodID (class_ref, "setReportSender", "(Lorg/acra/sender/ReportSender;)V");
            // The sender's existing handle is the only argument, and the exact-type test picks
            // virtual or nonvirtual dispatch.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_setReportSender_Lorg_acra_sender_ReportSender_, new JValue (p0));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setReportSender_Lorg_acra_sender_ReportSender_, new JValue (p0));
        }

        /// <summary>
        /// Delegate cache for uncaughtException. This is the Java method behind the
        /// Thread.IUncaughtExceptionHandler interface the class declares.
        /// </summary>
        static Delegate cb_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_;
#pragma warning disable 0169
        /// <summary>
        /// Returns the cached four-pointer Action: environment, receiver, thread and throwable.
        /// </summary>
        static Delegate GetUncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_Handler ()
        {
            if (cb_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_ == null)
                cb_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_UncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_);
            return cb_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_;
        }

        /// <summary>
        /// Both the Thread and the Throwable are borrowed from Java and wrapped without taking
        /// ownership before the managed method runs.
        /// </summary>
        static void n_UncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Org.Acra.ErrorReporter __this = global::Java.Lang.Object.GetObject<global::Org.Acra.ErrorReporter> (native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Lang.Thread p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Thread> (native_p0, JniHandleOwnership.DoNotTransfer);
            global::Java.Lang.Throwable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.UncaughtException (p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID for uncaughtException(Thread, Throwable). This managed method carries the
        /// interface's Register attribute, which ties it to that Java method.
        /// </summary>
        static IntPtr id_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_;
        [Register ("uncaughtException", "(Ljava/lang/Thread;Ljava/lang/Throwable;)V", "GetUncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_Handler")]
        public virtual void UncaughtException (global::Java.Lang.Thread p0, global::Java.Lang.Throwable p1)
        {
            // Resolved on the first call and cached, like every other ID in this class.
            if (id_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_ == IntPtr.Zero)
                id_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "uncaughtException", "(Ljava/lang/Thread;Ljava/lang/Throwable;)V");
            // Both objects go over through their own handles in Java parameter order, thread first
            // and throwable second.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_, new JValue (p0), new JValue (p1));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_, new JValue (p0), new JValue (p1));
        }

    }
}
