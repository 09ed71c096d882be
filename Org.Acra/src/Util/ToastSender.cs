/*
 * Wraps the Java class org/acra/util/ToastSender so that .NET code can call its static
 * sendToast(Context, int, int) through JNI. The class reference is cached on the first read of
 * class_ref, and the method ID is cached in a static field on the first SendToast call. The
 * constructors attach a Java object to the wrapper, but SendToast is static and needs no instance.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Org.Acra.Util
{
    // Metadata.xml XPath class reference: path="/api/package[@name='org.acra.util']/class[@name='ToastSender']"
    [global::Android.Runtime.Register ("org/acra/util/ToastSender", DoNotGenerateAcw=true)]
    public sealed class ToastSender : global::Java.Lang.Object {
        internal static IntPtr java_class_handle;

        static IntPtr id_ctor;
        /// <summary>
        /// Zero until the first SendToast call; the lookup runs once and the ID is reused after
        /// that.
        /// </summary>
        static IntPtr id_sendToast_Landroid_content_Context_II;
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("org/acra/util/ToastSender", ref java_class_handle);
            }
        }
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }
        protected override global::System.Type ThresholdType {
            get { return typeof (ToastSender); }
        }

        internal ToastSender (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
        // Metadata.xml XPath constructor reference: path="/api/package[@name='org.acra.util']/class[@name='ToastSender']/constructor[@name='ToastSender' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe ToastSender () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when a handle is already attached, so the wrapper never ends up
            // owning two Java objects.
            if (Handle != IntPtr.Zero)
                return;

            try {
                if (GetType () != typeof (ToastSender)) {
                    SetHandle (
                            JNIEnv.CreateInstance (GetType (), "()V"),
                            JniHandleOwnership.TransferLocalRef);
                    return;
                }

                // Resolves <init>()V once, then gives the new local reference to the wrapper
                // through TransferLocalRef.
                if (id_ctor == IntPtr.Zero)
                    id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
                SetHandle (
                        JNIEnv.NewObject (class_ref, id_ctor),
                        JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.acra.util']/class[@name='ToastSender']/method[@name='sendToast' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
        [Register ("sendToast", "(Landroid/content/Context;II)V", "")]
        public static unsafe void SendToast (global::Android.Content.Context p0, int p1, int p2)
        {
            if (id_sendToast_Landroid_content_Context_II == IntPtr.Zero)
                id_sendToast_Landroid_content_Context_II = JNIEnv.GetStaticMethodID (class_ref, "sendToast", "(Landroid/content/Context;II)V");
            try {
                // Three slots in signature order (Context, int, int): the Context goes as an
                // object reference and both ints go by value.
                JValue[] __args = new JValue [3];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (p1);
                __args [2] = new JValue (p2);
                // The Java method returns void, so the call only has effects on the Java side and
                // gives nothing back to the caller.
                JNIEnv.CallStaticVoidMethod  (class_ref, id_sendToast_Landroid_content_Context_II, __args);
            } finally {
            }
        }

    }
}
