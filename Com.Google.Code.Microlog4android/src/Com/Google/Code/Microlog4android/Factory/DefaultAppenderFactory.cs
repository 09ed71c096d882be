/*
 * Gives managed code access to a Java enum type whose static methods create a default appender,
 * look up a constant by name and list all constants. Each static method looks up its JNI method ID
 * on first use and keeps it in a static field. It then calls the method on the class from
 * `class_ref` and wraps the returned local reference, handing ownership to the managed side.
 */
using System;
using Android.Runtime;
using Android.Content;
using Com.Google.Code.Microlog4android.Appender;

namespace Com.Google.Code.Microlog4android.Factory
{
	[Register ("com/google/code/microlog4android/factory/DefaultAppenderFactory", DoNotGenerateAcw=true)]
	public sealed class DefaultAppenderFactory : Java.Lang.Enum
	{
		/// <summary>
		/// Filled by `FindClass` through `ref` in `class_ref`, so the class is looked up once.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_createDefaultAppender;
		static IntPtr id_valueOf_Ljava_lang_String_;
		static IntPtr id_values;

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/code/microlog4android/factory/DefaultAppenderFactory", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (DefaultAppenderFactory); }
		}

		/// <summary>
		/// `internal`, so instances come only from the Java side, through `ValueOf`, `Values` or
		/// wrapped references, and not from managed construction.
		/// </summary>
		internal DefaultAppenderFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("createDefaultAppender", "()Lcom/google/code/microlog4android/appender/Appender;", "")]
		public static IAppender CreateDefaultAppender ()
		{
			if (id_createDefaultAppender == IntPtr.Zero)
				id_createDefaultAppender = JNIEnv.GetStaticMethodID (class_ref, "createDefaultAppender", "()Lcom/google/code/microlog4android/appender/Appender;");
			// The Java return type is the `Appender` interface, so the reference is wrapped as
			// `IAppender`.
			return Java.Lang.Object.GetObject<IAppender> (JNIEnv.CallStaticObjectMethod (class_ref, id_createDefaultAppender), JniHandleOwnership.TransferLocalRef);
		}

		[Register ("valueOf", "(Ljava/lang/String;)Lcom/google/code/microlog4android/factory/DefaultAppenderFactory;", "")]
		public static DefaultAppenderFactory ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/google/code/microlog4android/factory/DefaultAppenderFactory;");
			// Java enum `valueOf` throws when no constant has the given name. The local string
			// reference is deleted only after the result has been wrapped.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			DefaultAppenderFactory result = Java.Lang.Object.GetObject<DefaultAppenderFactory> (JNIEnv.CallStaticObjectMethod (class_ref, id_valueOf_Ljava_lang_String_, new JValue[] { new JValue (native_p0) }), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return result;
		}

		[Register ("values", "()[Lcom/google/code/microlog4android/factory/DefaultAppenderFactory;", "")]
		public static DefaultAppenderFactory[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/google/code/microlog4android/factory/DefaultAppenderFactory;");
			// `GetArray` returns an untyped `Array` built from the Java array using the given
			// element type, hence the cast. `TransferLocalRef` releases the Java array reference.
			return (DefaultAppenderFactory[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (DefaultAppenderFactory));
		}
	}
}
