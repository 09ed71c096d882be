/*
 * Gives managed code access to a Java enum type whose static getter supplies the default logger
 * repository and whose static methods look up constants by name or list them all. Each member
 * finds the class through `class_ref` and looks up its JNI method ID once, caching it in a static
 * field. It then calls the method statically and wraps the result, passing ownership of the
 * returned local reference to the wrapper.
 */
using System;
using Android.Runtime;
using Android.Content;
using Com.Google.Code.Microlog4android.Repository;

namespace Com.Google.Code.Microlog4android.Factory
{
	[Register ("com/google/code/microlog4android/factory/DefaultRepositoryFactory", DoNotGenerateAcw=true)]
	public sealed class DefaultRepositoryFactory : Java.Lang.Enum
	{
		/// <summary>
		/// Cache for the Java class reference, written by `FindClass` through `ref`.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_getDefaultLoggerRepository;
		static IntPtr id_valueOf_Ljava_lang_String_;
		static IntPtr id_values;

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/code/microlog4android/factory/DefaultRepositoryFactory", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (DefaultRepositoryFactory); }
		}

		/// <summary>
		/// `internal`, so managed callers obtain instances only through `ValueOf`, `Values` or
		/// references returned from Java.
		/// </summary>
		internal DefaultRepositoryFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// A read-only static property over the Java static method `getDefaultLoggerRepository`.
		/// Each read makes a fresh call to that method.
		/// </summary>
		public static ILoggerRepository DefaultLoggerRepository {
			[Register ("getDefaultLoggerRepository", "()Lcom/google/code/microlog4android/repository/LoggerRepository;", "GetGetDefaultLoggerRepositoryHandler")]
			get {
				if (id_getDefaultLoggerRepository == IntPtr.Zero)
					id_getDefaultLoggerRepository = JNIEnv.GetStaticMethodID (class_ref, "getDefaultLoggerRepository", "()Lcom/google/code/microlog4android/repository/LoggerRepository;");
				// The Java method returns the `LoggerRepository` interface, so the reference is
				// wrapped as `ILoggerRepository` and the local reference is handed over.
				return Java.Lang.Object.GetObject<ILoggerRepository> (JNIEnv.CallStaticObjectMethod (class_ref, id_getDefaultLoggerRepository), JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("valueOf", "(Ljava/lang/String;)Lcom/google/code/microlog4android/factory/DefaultRepositoryFactory;", "")]
		public static DefaultRepositoryFactory ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/google/code/microlog4android/factory/DefaultRepositoryFactory;");
			// `p0` is turned into a Java string local reference, deleted after the result is
			// wrapped. Java enum `valueOf` throws for a name that matches no constant.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			DefaultRepositoryFactory result = Java.Lang.Object.GetObject<DefaultRepositoryFactory> (JNIEnv.CallStaticObjectMethod (class_ref, id_valueOf_Ljava_lang_String_, new JValue[] { new JValue (native_p0) }), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return result;
		}

		[Register ("values", "()[Lcom/google/code/microlog4android/factory/DefaultRepositoryFactory;", "")]
		public static DefaultRepositoryFactory[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/google/code/microlog4android/factory/DefaultRepositoryFactory;");
			// The cast is needed because `GetArray` returns an untyped `Array` whose element type
			// comes from the last argument.
			return (DefaultRepositoryFactory[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (DefaultRepositoryFactory));
		}
	}
}
