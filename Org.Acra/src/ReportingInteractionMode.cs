/*
 * Exposes the Java enum org.acra.ReportingInteractionMode to managed code by forwarding every
 * member to the Java class through JNI. The four constant properties read or write the Java static
 * fields of the same names, and ValueOf and Values call the Java static methods valueOf and
 * values. Each field or method ID is looked up on first use and cached in a static IntPtr. Every
 * member resolves the class through class_ref, which caches its handle in java_class_handle, so no
 * setup call is needed before any member is used.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Android.App;
using Android.Content;
using Android.OS;
using Java.IO;
using Java.Util;
using Org.Acra.Collector;

namespace Org.Acra {
    /// <java-name>
    /// org/acra/ReportingInteractionMode
    /// </java-name>
    [global::Android.Runtime.Register ("org/acra/ReportingInteractionMode", DoNotGenerateAcw=true)]
    public sealed class ReportingInteractionMode : global::Java.Lang.Enum {
        [Register ("DIALOG")]
        public static Org.Acra.ReportingInteractionMode Dialog {
            get {
                // A zero ID means the DIALOG field has not been resolved yet, so the lookup runs
                // once and later reads and writes reuse the cached ID.
                if (DIALOG_jfieldId == IntPtr.Zero)
                    DIALOG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DIALOG", "Lorg/acra/ReportingInteractionMode;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DIALOG_jfieldId);
                // TransferLocalRef hands the local reference from GetStaticObjectField to the
                // wrapper, so no separate DeleteLocalRef is needed here.
                return global::Java.Lang.Object.GetObject<Org.Acra.ReportingInteractionMode> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (DIALOG_jfieldId == IntPtr.Zero)
                    DIALOG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DIALOG", "Lorg/acra/ReportingInteractionMode;");
                // ToLocalJniHandle makes a local reference that this setter owns, which is why it
                // is deleted right after the field is written.
                IntPtr __args = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, DIALOG_jfieldId, __args);
                JNIEnv.DeleteLocalRef (__args);
            }
        }
        static IntPtr DIALOG_jfieldId;

        [Register ("NOTIFICATION")]
        public static Org.Acra.ReportingInteractionMode Notification {
            get {
                // Same lazy lookup as Dialog, with its own cached ID for the NOTIFICATION field.
                if (NOTIFICATION_jfieldId == IntPtr.Zero)
                    NOTIFICATION_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NOTIFICATION", "Lorg/acra/ReportingInteractionMode;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NOTIFICATION_jfieldId);
                return global::Java.Lang.Object.GetObject<Org.Acra.ReportingInteractionMode> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (NOTIFICATION_jfieldId == IntPtr.Zero)
                    NOTIFICATION_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NOTIFICATION", "Lorg/acra/ReportingInteractionMode;");
                IntPtr __args = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, NOTIFICATION_jfieldId, __args);
                JNIEnv.DeleteLocalRef (__args);
            }
        }
        static IntPtr NOTIFICATION_jfieldId;

        [Register ("SILENT")]
        public static Org.Acra.ReportingInteractionMode Silent {
            get {
                // Resolves the SILENT field ID once and keeps it in SILENT_jfieldId.
                if (SILENT_jfieldId == IntPtr.Zero)
                    SILENT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SILENT", "Lorg/acra/ReportingInteractionMode;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SILENT_jfieldId);
                return global::Java.Lang.Object.GetObject<Org.Acra.ReportingInteractionMode> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (SILENT_jfieldId == IntPtr.Zero)
                    SILENT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SILENT", "Lorg/acra/ReportingInteractionMode;");
                IntPtr __args = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, SILENT_jfieldId, __args);
                JNIEnv.DeleteLocalRef (__args);
            }
        }
        static IntPtr SILENT_jfieldId;

        [Register ("TOAST")]
        public static Org.Acra.ReportingInteractionMode Toast {
            get {
                // Resolves the TOAST field ID once and keeps it in TOAST_jfieldId.
                if (TOAST_jfieldId == IntPtr.Zero)
                    TOAST_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TOAST", "Lorg/acra/ReportingInteractionMode;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TOAST_jfieldId);
                return global::Java.Lang.Object.GetObject<Org.Acra.ReportingInteractionMode> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (TOAST_jfieldId == IntPtr.Zero)
                    TOAST_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TOAST", "Lorg/acra/ReportingInteractionMode;");
                IntPtr __args = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, TOAST_jfieldId, __args);
                JNIEnv.DeleteLocalRef (__args);
            }
        }
        static IntPtr TOAST_jfieldId;

        internal static IntPtr class_ref {
            get {
                // FindClass resolves the Java class on first use and stores the handle in
                // java_class_handle, and later reads reuse that handle.
                return JNIEnv.FindClass ("org/acra/ReportingInteractionMode", ref java_class_handle);
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tie this wrapper to the Java class and the managed type
        /// it binds.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (ReportingInteractionMode); }
        }

        internal static IntPtr java_class_handle;

        /// <summary>
        /// Wraps an existing Java reference, and transfer decides whether the wrapper takes
        /// ownership of it.
        /// </summary>
        internal ReportingInteractionMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        static IntPtr id_valueOf_Ljava_lang_String_;
        [Register ("valueOf", "(Ljava/lang/String;)Lorg/acra/ReportingInteractionMode;", "")]
        public static unsafe global::Org.Acra.ReportingInteractionMode ValueOf (string p0)
        {
            if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
                id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lorg/acra/ReportingInteractionMode;");
            // The name is turned into a Java string local reference, passed to valueOf, and
            // deleted once the result has been wrapped. The name must match a constant exactly:
            // for example, "TOAST" yields the same constant as Toast.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            global::Org.Acra.ReportingInteractionMode __ret = global::Java.Lang.Object.GetObject<global::Org.Acra.ReportingInteractionMode> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef (native_p0);
            return __ret;
        }

        static IntPtr id_values;
        [Register ("values", "()[Lorg/acra/ReportingInteractionMode;", "")]
        public static unsafe global::Org.Acra.ReportingInteractionMode[] Values ()
        {
            if (id_values == IntPtr.Zero)
                id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lorg/acra/ReportingInteractionMode;");
            // TransferLocalRef hands over the Java array reference, and GetArray builds a managed
            // array of wrappers from its elements.
            return (global::Org.Acra.ReportingInteractionMode[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Org.Acra.ReportingInteractionMode));
        }
    }
}
