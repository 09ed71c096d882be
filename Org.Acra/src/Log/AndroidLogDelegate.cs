/*
 * Wraps a Java logging object through JNI so that managed code can call its verbose, debug, info,
 * warn and error methods and its stack-trace formatter. Each public log method hands a cached
 * method-ID slot, the Java method name and its arguments to a shared CallLog overload. That
 * overload resolves the ID on first use, turns the strings into Java local references, invokes the
 * Java method and releases those references. Method IDs and the class handle are static, so every
 * instance reuses one lookup per method.
 */
using System;
using Android.Runtime;

namespace Org.Acra.Log
{
    [Register("org/acra/log/AndroidLogDelegate", DoNotGenerateAcw = true)]
    public sealed class AndroidLogDelegate : Java.Lang.Object, IACRALog
    {
        /// <summary>
        /// JNI type descriptors: this one takes two Java Strings and returns an int, and the
        /// variants below add or swap in a Throwable or return a String.
        /// </summary>
        const string TagMessageSignature = "(Ljava/lang/String;Ljava/lang/String;)I";
        const string TagMessageThrowableSignature = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)I";
        const string TagThrowableSignature = "(Ljava/lang/String;Ljava/lang/Throwable;)I";
        const string StackTraceSignature = "(Ljava/lang/Throwable;)Ljava/lang/String;";

        /// <summary>
        /// FindClass fills this handle on first use and reuses it afterwards.
        /// </summary>
        internal static IntPtr java_class_handle;
        static IntPtr id_ctor;
        /// <summary>
        /// Each of these slots stays zero until its method is first called; after that it holds the
        /// resolved ID.
        /// </summary>
        static IntPtr id_d_Ljava_lang_String_Ljava_lang_String_;
        static IntPtr id_d_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
        static IntPtr id_e_Ljava_lang_String_Ljava_lang_String_;
        static IntPtr id_e_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
        static IntPtr id_getStackTraceString_Ljava_lang_Throwable_;
        static IntPtr id_i_Ljava_lang_String_Ljava_lang_String_;
        static IntPtr id_i_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
        static IntPtr id_v_Ljava_lang_String_Ljava_lang_String_;
        static IntPtr id_v_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
        static IntPtr id_w_Ljava_lang_String_Ljava_lang_String_;
        static IntPtr id_w_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
        static IntPtr id_w_Ljava_lang_String_Ljava_lang_Throwable_;

        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("org/acra/log/AndroidLogDelegate", ref java_class_handle); }
        }

        /// <summary>
        /// These two overrides give the Java.Lang.Object base this wrapper's Java class and managed
        /// type.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof(AndroidLogDelegate); }
        }

        /// <summary>
        /// Wraps an existing Java reference instead of creating a new object; transfer states
        /// whether this wrapper takes ownership of that reference.
        /// </summary>
        internal AndroidLogDelegate(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public AndroidLogDelegate()
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The base call passes IntPtr.Zero, so a Java object still has to be created here
            // unless a handle is already set.
            if (Handle != IntPtr.Zero)
                return;

            if (GetType() != typeof(AndroidLogDelegate))
            {
                SetHandle(JNIEnv.CreateInstance(GetType(), "()V", new JValue[0]), JniHandleOwnership.TransferLocalRef);
                return;
            }

            // Looks up the no-argument constructor ID once, then creates the Java object and takes
            // ownership of its local reference.
            if (id_ctor == IntPtr.Zero)
                id_ctor = JNIEnv.GetMethodID(class_ref, "<init>", "()V");
            SetHandle(JNIEnv.NewObject(class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
        }

        [Register("d", TagMessageSignature, "")]
        public int D(string tag, string msg)
        {
            // The returned int is whatever the Java method returns; this wrapper does not
            // interpret it.
            return CallLog(ref id_d_Ljava_lang_String_Ljava_lang_String_, "d", tag, msg);
        }

        [Register("d", TagMessageThrowableSignature, "")]
        public int D(string tag, string msg, Java.Lang.Throwable tr)
        {
            return CallLog(ref id_d_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_, "d", tag, msg, tr);
        }

        [Register("e", TagMessageSignature, "")]
        public int E(string tag, string msg)
        {
            return CallLog(ref id_e_Ljava_lang_String_Ljava_lang_String_, "e", tag, msg);
        }

        [Register("e", TagMessageThrowableSignature, "")]
        public int E(string tag, string msg, Java.Lang.Throwable tr)
        {
            return CallLog(ref id_e_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_, "e", tag, msg, tr);
        }

        /// <summary>
        /// Unlike the log methods, this one returns a String object rather than an int, so it calls
        /// CallObjectMethod instead of going through CallLog.
        /// </summary>
        [Register("getStackTraceString", StackTraceSignature, "")]
        public string GetStackTraceString(Java.Lang.Throwable tr)
        {
            if (id_getStackTraceString_Ljava_lang_Throwable_ == IntPtr.Zero)
                id_getStackTraceString_Ljava_lang_Throwable_ = JNIEnv.GetMethodID(class_ref, "getStackTraceString", StackTraceSignature);

            JValue[] args = new JValue[] { new JValue(tr) };
            IntPtr result = JNIEnv.CallObjectMethod(Handle, id_getStackTraceString_Ljava_lang_Throwable_, args);
            // GetString converts the returned Java string and, because ownership is transferred,
            // releases its local reference, so the caller gets only a managed string.
            return JNIEnv.GetString(result, JniHandleOwnership.TransferLocalRef);
        }

        [Register("i", TagMessageSignature, "")]
        public int I(string tag, string msg)
        {
            return CallLog(ref id_i_Ljava_lang_String_Ljava_lang_String_, "i", tag, msg);
        }

        [Register("i", TagMessageThrowableSignature, "")]
        public int I(string tag, string msg, Java.Lang.Throwable tr)
        {
            return CallLog(ref id_i_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_, "i", tag, msg, tr);
        }

        [Register("v", TagMessageSignature, "")]
        public int V(string tag, string msg)
        {
            return CallLog(ref id_v_Ljava_lang_String_Ljava_lang_String_, "v", tag, msg);
        }

        [Register("v", TagMessageThrowableSignature, "")]
        public int V(string tag, string msg, Java.Lang.Throwable tr)
        {
            return CallLog(ref id_v_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_, "v", tag, msg, tr);
        }

        [Register("w", TagMessageSignature, "")]
        public int W(string tag, string msg)
        {
            return CallLog(ref id_w_Ljava_lang_String_Ljava_lang_String_, "w", tag, msg);
        }

        [Register("w", TagMessageThrowableSignature, "")]
        public int W(string tag, string msg, Java.Lang.Throwable tr)
        {
            return CallLog(ref id_w_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_, "w", tag, msg, tr);
        }

        /// <summary>
        /// This overload takes a tag and a Throwable but no message, so its signature does not
        /// match either CallLog overload and it does the JNI call itself.
        /// </summary>
        [Register("w", TagThrowableSignature, "")]
        public int W(string tag, Java.Lang.Throwable tr)
        {
            if (id_w_Ljava_lang_String_Ljava_lang_Throwable_ == IntPtr.Zero)
                id_w_Ljava_lang_String_Ljava_lang_Throwable_ = JNIEnv.GetMethodID(class_ref, "w", TagThrowableSignature);

            // Only the tag needs a new local reference; the Throwable is passed through its
            // existing wrapper and is not released here.
            IntPtr nativeTag = JNIEnv.NewString(tag);
            try
            {
                JValue[] args = new JValue[] { new JValue(nativeTag), new JValue(tr) };
                return JNIEnv.CallIntMethod(Handle, id_w_Ljava_lang_String_Ljava_lang_Throwable_, args);
            }
            finally
            {
                // The finally block frees the tag reference even when the Java call throws, so
                // repeated warnings do not pile up local references.
                JNIEnv.DeleteLocalRef(nativeTag);
            }
        }

        /// <summary>
        /// Called by every two-string log method; name and the fixed signature identify the Java
        /// method, and the first call writes the found ID back through the ref slot.
        /// </summary>
        int CallLog(ref IntPtr methodId, string name, string tag, string msg)
        {
            if (methodId == IntPtr.Zero)
                methodId = JNIEnv.GetMethodID(class_ref, name, TagMessageSignature);

            // Both strings become JNI local references, which must be deleted by hand because this
            // code may run where the JNI frame is not popped between calls.
            IntPtr nativeTag = JNIEnv.NewString(tag);
            IntPtr nativeMsg = JNIEnv.NewString(msg);
            try
            {
                JValue[] args = new JValue[] { new JValue(nativeTag), new JValue(nativeMsg) };
                // The call runs on this object's Handle, so the constructor must already have set
                // it.
                return JNIEnv.CallIntMethod(Handle, methodId, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeTag);
                JNIEnv.DeleteLocalRef(nativeMsg);
            }
        }

        /// <summary>
        /// Same steps as the two-string overload, with the Throwable added as a third argument;
        /// that argument is owned by its managed wrapper, so only the tag and message references
        /// are deleted.
        /// </summary>
        int CallLog(ref IntPtr methodId, string name, string tag, string msg, Java.Lang.Throwable tr)
        {
            if (methodId == IntPtr.Zero)
                methodId = JNIEnv.GetMethodID(class_ref, name, TagMessageThrowableSignature);

            IntPtr nativeTag = JNIEnv.NewString(tag);
            IntPtr nativeMsg = JNIEnv.NewString(msg);
            try
            {
                JValue[] args = new JValue[] { new JValue(nativeTag), new JValue(nativeMsg), new JValue(tr) };
                // If the Java method throws, the finally block below still releases both string
                // references before the exception reaches the caller.
                return JNIEnv.CallIntMethod(Handle, methodId, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeTag);
                JNIEnv.DeleteLocalRef(nativeMsg);
            }
        }
    }
}
