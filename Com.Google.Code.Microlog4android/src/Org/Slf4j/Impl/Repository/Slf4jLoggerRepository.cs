/*
 * Exposes a Java enum that acts as a logger repository and logger factory to C# by calling into it
 * over JNI. Each member looks up its JNI field or method ID on first use, keeps it in a static
 * field, and then calls either the Java object behind Handle or, for static members, the class
 * from class_ref. String arguments become Java local references that are deleted right after the
 * call. Java objects that come back are wrapped with TransferLocalRef, so the wrapper takes
 * ownership of the returned local reference. Every ID lookup goes through class_ref, which
 * resolves the Java class once and reuses it after that.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Com.Google.Code.Microlog4android;
using Com.Google.Code.Microlog4android.Repository;

namespace Org.Slf4j.Impl.Repository {
    // Metadata.xml XPath class reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jLoggerRepository']"
    [global::Android.Runtime.Register ("org/slf4j/impl/repository/Slf4jLoggerRepository", DoNotGenerateAcw=true)]
    public sealed class Slf4jLoggerRepository : global::Java.Lang.Enum, global::Com.Google.Code.Microlog4android.Repository.ICommonLoggerRepository, global::Org.Slf4j.ILoggerFactory {

        /// <summary>
        /// Cached JNI field ID for the Java static field INSTANCE; IntPtr.Zero means it has not
        /// been looked up yet, and both the getter and the setter fill it in on first use.
        /// </summary>
        static IntPtr INSTANCE_jfieldId;

        // Metadata.xml XPath field reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jLoggerRepository']/field[@name='INSTANCE']"
        [global::Android.Runtime.Register ("INSTANCE")]
        public static global::Org.Slf4j.Impl.Repository.Slf4jLoggerRepository Instance {
            get {
                // Looks up the field ID lazily, so the first read pays for the lookup and later
                // reads reuse the cached value.
                if (INSTANCE_jfieldId == IntPtr.Zero)
                    INSTANCE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INSTANCE", "Lorg/slf4j/impl/repository/Slf4jLoggerRepository;");
                // GetStaticObjectField returns a local reference, and TransferLocalRef on the next
                // line gives that reference to the wrapper, so the getter does not delete it
                // itself.
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, INSTANCE_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Org.Slf4j.Impl.Repository.Slf4jLoggerRepository> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (INSTANCE_jfieldId == IntPtr.Zero)
                    INSTANCE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INSTANCE", "Lorg/slf4j/impl/repository/Slf4jLoggerRepository;");
                // The managed value becomes a local JNI handle only for this call; once
                // SetStaticField has stored it in the Java field, the local reference is deleted.
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, INSTANCE_jfieldId, native_value);
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Holds the resolved Java class; FindClass receives it by ref, so the class lookup runs
        /// once and later calls reuse the stored handle.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// Hides the base class_ref so that every ID lookup and static call in this type targets
        /// this Java class.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("org/slf4j/impl/repository/Slf4jLoggerRepository", ref java_class_handle);
            }
        }

        /// <summary>
        /// Gives the base binding class the Java class of this type.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        /// <summary>
        /// Gives the base binding class the managed type that matches that Java class.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return typeof (Slf4jLoggerRepository); }
        }

        /// <summary>
        /// Wraps an existing Java reference; transfer tells the base class whether to take
        /// ownership of that reference or leave it alone.
        /// </summary>
        internal Slf4jLoggerRepository (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Cached method ID for getRootLogger, filled in the first time RootLogger is read.
        /// </summary>
        static IntPtr id_getRootLogger;
        // Metadata.xml XPath method reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jLoggerRepository']/method[@name='getRootLogger' and count(parameter)=0]"
        public unsafe global::Org.Slf4j.ILogger RootLogger {
            [global::Android.Runtime.Register ("getRootLogger", "()Lorg/slf4j/Logger;", "GetGetRootLoggerHandler")]
            get {
                if (id_getRootLogger == IntPtr.Zero)
                    id_getRootLogger = JNIEnv.GetMethodID (class_ref, "getRootLogger", "()Lorg/slf4j/Logger;");
                // Calls the instance method on Handle and wraps the returned logger; ownership of
                // the local reference passes to the wrapper.
                return global::Java.Lang.Object.GetObject<global::Org.Slf4j.ILogger> (JNIEnv.CallObjectMethod (Handle, id_getRootLogger), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Cached method ID for contains(String), looked up by its JNI signature the first time
        /// Contains runs.
        /// </summary>
        static IntPtr id_contains_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jLoggerRepository']/method[@name='contains' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("contains", "(Ljava/lang/String;)Z", "")]
        public unsafe bool Contains (string p0)
        {
            if (id_contains_Ljava_lang_String_ == IntPtr.Zero)
                id_contains_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "contains", "(Ljava/lang/String;)Z");
            // p0 is turned into a Java string local reference, which must stay alive until the
            // call returns and is deleted right after it.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            // The boolean comes back as a plain value, so nothing needs to be wrapped or released
            // apart from the argument.
            bool __ret = JNIEnv.CallBooleanMethod (Handle, id_contains_Ljava_lang_String_, new JValue (native_p0));
            JNIEnv.DeleteLocalRef (native_p0);
            return __ret;
        }

        /// <summary>
        /// Cached method ID for getEffectiveLevel(String), filled in on first use.
        /// </summary>
        static IntPtr id_getEffectiveLevel_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jLoggerRepository']/method[@name='getEffectiveLevel' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("getEffectiveLevel", "(Ljava/lang/String;)Lcom/google/code/microlog4android/Level;", "")]
        public unsafe global::Com.Google.Code.Microlog4android.Level GetEffectiveLevel (string p0)
        {
            if (id_getEffectiveLevel_Ljava_lang_String_ == IntPtr.Zero)
                id_getEffectiveLevel_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getEffectiveLevel", "(Ljava/lang/String;)Lcom/google/code/microlog4android/Level;");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            // The returned Level object is wrapped with TransferLocalRef; only the string argument
            // is deleted by hand on the next line.
            global::Com.Google.Code.Microlog4android.Level __ret = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Level> (JNIEnv.CallObjectMethod (Handle, id_getEffectiveLevel_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef (native_p0);
            return __ret;
        }

        /// <summary>
        /// Cached method ID for getLogger(String), the method through which this type serves as a
        /// logger factory.
        /// </summary>
        static IntPtr id_getLogger_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jLoggerRepository']/method[@name='getLogger' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("getLogger", "(Ljava/lang/String;)Lorg/slf4j/Logger;", "")]
        public unsafe global::Org.Slf4j.ILogger GetLogger (string p0)
        {
            if (id_getLogger_Ljava_lang_String_ == IntPtr.Zero)
                id_getLogger_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getLogger", "(Ljava/lang/String;)Lorg/slf4j/Logger;");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            // Same pattern as GetEffectiveLevel: the name is passed as a Java string, and the
            // returned logger is wrapped and owns its local reference.
            global::Org.Slf4j.ILogger __ret = global::Java.Lang.Object.GetObject<global::Org.Slf4j.ILogger> (JNIEnv.CallObjectMethod (Handle, id_getLogger_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef (native_p0);
            return __ret;
        }

        static IntPtr id_numberOfLeafNodes;
        // Metadata.xml XPath method reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jLoggerRepository']/method[@name='numberOfLeafNodes' and count(parameter)=0]"
        [global::Android.Runtime.Register ("numberOfLeafNodes", "()I", "")]
        public unsafe int NumberOfLeafNodes ()
        {
            // No arguments and a primitive result, so no local references are created or released.
            if (id_numberOfLeafNodes == IntPtr.Zero)
                id_numberOfLeafNodes = JNIEnv.GetMethodID (class_ref, "numberOfLeafNodes", "()I");
            // Returns the Java int result directly as a C# int.
            return JNIEnv.CallIntMethod (Handle, id_numberOfLeafNodes);
        }

        static IntPtr id_reset;
        // Metadata.xml XPath method reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jLoggerRepository']/method[@name='reset' and count(parameter)=0]"
        [global::Android.Runtime.Register ("reset", "()V", "")]
        public unsafe void Reset ()
        {
            // Looks up the void reset method once, and each later call reuses the cached ID.
            if (id_reset == IntPtr.Zero)
                id_reset = JNIEnv.GetMethodID (class_ref, "reset", "()V");
            JNIEnv.CallVoidMethod (Handle, id_reset);
        }

        static IntPtr id_setLevel_Ljava_lang_String_Lcom_google_code_microlog4android_Level_;
        // Metadata.xml XPath method reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jLoggerRepository']/method[@name='setLevel' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.google.code.microlog4android.Level']]"
        [global::Android.Runtime.Register ("setLevel", "(Ljava/lang/String;Lcom/google/code/microlog4android/Level;)V", "")]
        public unsafe void SetLevel (string p0, global::Com.Google.Code.Microlog4android.Level p1)
        {
            if (id_setLevel_Ljava_lang_String_Lcom_google_code_microlog4android_Level_ == IntPtr.Zero)
                id_setLevel_Ljava_lang_String_Lcom_google_code_microlog4android_Level_ = JNIEnv.GetMethodID (class_ref, "setLevel", "(Ljava/lang/String;Lcom/google/code/microlog4android/Level;)V");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            // p1 goes straight in as a JValue built from the existing Java object, so no new local
            // reference is made for it; only native_p0 has to be deleted afterward.
            JNIEnv.CallVoidMethod (Handle, id_setLevel_Ljava_lang_String_Lcom_google_code_microlog4android_Level_, new JValue (native_p0), new JValue (p1));
            JNIEnv.DeleteLocalRef (native_p0);
        }

        static IntPtr id_shutdown;
        // Metadata.xml XPath method reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jLoggerRepository']/method[@name='shutdown' and count(parameter)=0]"
        [global::Android.Runtime.Register ("shutdown", "()V", "")]
        public unsafe void Shutdown ()
        {
            // Shutdown follows the same lazy ID lookup as Reset and calls on the current instance.
            if (id_shutdown == IntPtr.Zero)
                id_shutdown = JNIEnv.GetMethodID (class_ref, "shutdown", "()V");
            JNIEnv.CallVoidMethod (Handle, id_shutdown);
        }

        static IntPtr id_valueOf_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jLoggerRepository']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lorg/slf4j/impl/repository/Slf4jLoggerRepository;", "")]
        public static unsafe global::Org.Slf4j.Impl.Repository.Slf4jLoggerRepository ValueOf (string p0)
        {
            // valueOf is static, so the ID comes from GetStaticMethodID, and the call on the next
            // lines targets class_ref instead of Handle.
            if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
                id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lorg/slf4j/impl/repository/Slf4jLoggerRepository;");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            // Passes the constant name as a Java string and wraps the enum constant the Java
            // method returns.
            global::Org.Slf4j.Impl.Repository.Slf4jLoggerRepository __ret = global::Java.Lang.Object.GetObject<global::Org.Slf4j.Impl.Repository.Slf4jLoggerRepository> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef (native_p0);
            return __ret;
        }

        static IntPtr id_values;
        // Metadata.xml XPath method reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jLoggerRepository']/method[@name='values' and count(parameter)=0]"
        [global::Android.Runtime.Register ("values", "()[Lorg/slf4j/impl/repository/Slf4jLoggerRepository;", "")]
        public static unsafe global::Org.Slf4j.Impl.Repository.Slf4jLoggerRepository[] Values ()
        {
            // values is a static method with no arguments; its ID is cached like the others.
            if (id_values == IntPtr.Zero)
                id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lorg/slf4j/impl/repository/Slf4jLoggerRepository;");
            // The returned Java array reference is turned into a managed array of
            // Slf4jLoggerRepository wrappers, and TransferLocalRef hands off the array's local
            // reference during that conversion.
            return (global::Org.Slf4j.Impl.Repository.Slf4jLoggerRepository[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Org.Slf4j.Impl.Repository.Slf4jLoggerRepository));
        }

    }
}
