/*
 * A binding to the Java class org.acra.sender.HttpSender and its nested Java enums Method and
 * Type, letting managed code hold their instances. Each class resolves its Java class on demand,
 * and the runtime wraps existing Java objects through the handle constructors.
 */
using System;
using Android.Runtime;

namespace Org.Acra.Sender {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.acra.sender']/class[@name='HttpSender']"
	[global::Android.Runtime.Register ("org/acra/sender/HttpSender", DoNotGenerateAcw=true)]
	public class HttpSender : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// JNIEnv.FindClass looks the Java class up on the first call, keeps the handle in
				// java_class_handle and returns the kept handle afterwards.
				return JNIEnv.FindClass ("org/acra/sender/HttpSender", ref java_class_handle);
			}
		}

		/// <summary>
		/// With ThresholdType, tells Java.Lang.Object which Java class and managed type this
		/// binding level stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (HttpSender); }
		}

		/// <summary>
		/// The only constructor, used by the runtime to wrap an existing Java instance; transfer
		/// says how ownership of the JNI reference passes to the wrapper.
		/// </summary>
		protected HttpSender (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath class reference: path="/api/package[@name='org.acra.sender']/class[@name='HttpSender.Method']"
		[global::Android.Runtime.Register ("org/acra/sender/HttpSender$Method", DoNotGenerateAcw=true)]
		public sealed class Method : global::Java.Lang.Enum {

			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("org/acra/sender/HttpSender$Method", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Method); }
			}

			/// <summary>
			/// Used by the runtime to wrap an existing Java enum constant; constants come only from
			/// the Java side.
			/// </summary>
			internal Method (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='org.acra.sender']/class[@name='HttpSender.Type']"
		[global::Android.Runtime.Register ("org/acra/sender/HttpSender$Type", DoNotGenerateAcw=true)]
		public sealed class Type : global::Java.Lang.Enum {

			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("org/acra/sender/HttpSender$Type", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Type); }
			}

			/// <summary>
			/// Only the runtime can create these wrappers, so enum values come from the Java side.
			/// </summary>
			internal Type (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
