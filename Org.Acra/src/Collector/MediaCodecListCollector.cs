/*
 * Exposes the Java class org/acra/collector/MediaCodecListCollector and its nested enum CodecType
 * to .NET through JNI. The outer class can be created or subclassed, but CollecMediaCodecList is
 * static and uses only the class reference, never an instance Handle. CodecType wraps the Java
 * enum. Each of its four static properties reads the matching Java static field through a field ID
 * that it looks up on first use, and returns the managed wrapper for that constant. The outer
 * class and the nested class each cache their own class reference.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;

namespace Org.Acra.Collector
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.acra.collector']/class[@name='MediaCodecListCollector']"
	[global::Android.Runtime.Register ("org/acra/collector/MediaCodecListCollector", DoNotGenerateAcw=true)]
	public class MediaCodecListCollector : global::Java.Lang.Object {
		/// <summary>
		/// Zero until class_ref first runs FindClass, which stores the class reference here so the
		/// lookup is not repeated.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/acra/collector/MediaCodecListCollector", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MediaCodecListCollector); }
		}

		/// <summary>
		/// Protected so subclasses can also wrap an existing Java reference; transfer decides
		/// whether the wrapper owns it.
		/// </summary>
		protected MediaCodecListCollector (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.acra.collector']/class[@name='MediaCodecListCollector']/constructor[@name='MediaCodecListCollector' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public MediaCodecListCollector () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already present means the Java peer exists, so no second Java object is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// A .NET subclass gets a Java object of its own registered Java type from
			// CreateInstance with the no-argument signature, so the Java side matches the managed
			// type and the return skips the base path below.
			if (GetType () != typeof (MediaCodecListCollector)) {
				SetHandle (
						JNIEnv.CreateInstance (GetType (), "()V", new JValue [0]), JniHandleOwnership.TransferLocalRef);
				return;
			}

			// The no-argument constructor ID is looked up once and shared by every instance of
			// this exact type.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (JNIEnv.NewObject (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_collecMediaCodecList;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.collector']/class[@name='MediaCodecListCollector']/method[@name='collecMediaCodecList' and count(parameter)=0]"
		[Register ("collecMediaCodecList", "()Ljava/lang/String;", "")]
		public static unsafe string CollecMediaCodecList ()
		{
			// Static methods are looked up with GetStaticMethodID and invoked on class_ref rather
			// than on an instance.
			if (id_collecMediaCodecList == IntPtr.Zero)
				id_collecMediaCodecList = JNIEnv.GetStaticMethodID (class_ref, "collecMediaCodecList", "()Ljava/lang/String;");
			// GetString releases the returned local reference, and a null Java result becomes
			// null.
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_collecMediaCodecList), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}
		// Metadata.xml XPath class reference: path="/api/package[@name='org.acra.collector']/class[@name='MediaCodecListCollector$CodecType']"
		[global::Android.Runtime.Register ("org/acra/collector/MediaCodecListCollector$CodecType", DoNotGenerateAcw=true)]
		public sealed class CodecType : global::Java.Lang.Enum {
			/// <summary>
			/// A separate cache from the outer class's, because the nested Java type is its own
			/// class and is named with a $ in JNI.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("org/acra/collector/MediaCodecListCollector$CodecType", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (CodecType); }
			}

			/// <summary>
			/// Used when GetObject wraps an enum constant read from Java; being internal, it is not
			/// the way .NET code obtains values, which come from the static properties.
			/// </summary>
			internal CodecType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// The field ID for AAC is looked up once against the nested class, with the enum's own
			/// type as the field signature.
			/// </summary>
			static IntPtr id_AAC;
			// Metadata.xml XPath field reference: path="/api/package[@name='org.acra.collector']/class[@name='MediaCodecListCollector$CodecType']/field[@name='AAC']"
			[Register ("AAC")]
			public static unsafe global::Org.Acra.Collector.MediaCodecListCollector.CodecType Aac {
				get {
					if (id_AAC == IntPtr.Zero)
						id_AAC = JNIEnv.GetStaticFieldID (class_ref, "AAC", "Lorg/acra/collector/MediaCodecListCollector$CodecType;");
					// Every read fetches the Java field again. GetObject takes over the local
					// reference and returns the managed CodecType for it.
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, id_AAC);
					return global::Java.Lang.Object.GetObject<global::Org.Acra.Collector.MediaCodecListCollector.CodecType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (id_AAC == IntPtr.Zero)
						id_AAC = JNIEnv.GetStaticFieldID (class_ref, "AAC", "Lorg/acra/collector/MediaCodecListCollector$CodecType;");
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, id_AAC, native_value);
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
			/// <summary>
			/// Same pattern as Aac, with its own cached ID for the AVC field.
			/// </summary>
			static IntPtr id_AVC;
			// Metadata.xml XPath field reference: path="/api/package[@name='org.acra.collector']/class[@name='MediaCodecListCollector$CodecType']/field[@name='AVC']"
			[Register ("AVC")]
			public static unsafe global::Org.Acra.Collector.MediaCodecListCollector.CodecType Avc {
				get {
					if (id_AVC == IntPtr.Zero)
						id_AVC = JNIEnv.GetStaticFieldID (class_ref, "AVC", "Lorg/acra/collector/MediaCodecListCollector$CodecType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, id_AVC);
					return global::Java.Lang.Object.GetObject<global::Org.Acra.Collector.MediaCodecListCollector.CodecType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (id_AVC == IntPtr.Zero)
						id_AVC = JNIEnv.GetStaticFieldID (class_ref, "AVC", "Lorg/acra/collector/MediaCodecListCollector$CodecType;");
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, id_AVC, native_value);
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
			/// <summary>
			/// Same pattern as Aac, with its own cached ID for the H263 field.
			/// </summary>
			static IntPtr id_H263;
			// Metadata.xml XPath field reference: path="/api/package[@name='org.acra.collector']/class[@name='MediaCodecListCollector$CodecType']/field[@name='H263']"
			[Register ("H263")]
			public static unsafe global::Org.Acra.Collector.MediaCodecListCollector.CodecType H263 {
				get {
					if (id_H263 == IntPtr.Zero)
						id_H263 = JNIEnv.GetStaticFieldID (class_ref, "H263", "Lorg/acra/collector/MediaCodecListCollector$CodecType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, id_H263);
					return global::Java.Lang.Object.GetObject<global::Org.Acra.Collector.MediaCodecListCollector.CodecType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (id_H263 == IntPtr.Zero)
						id_H263 = JNIEnv.GetStaticFieldID (class_ref, "H263", "Lorg/acra/collector/MediaCodecListCollector$CodecType;");
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, id_H263, native_value);
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
			/// <summary>
			/// Same pattern as Aac, with its own cached ID for the MPEG4 field.
			/// </summary>
			static IntPtr id_MPEG4;
			// Metadata.xml XPath field reference: path="/api/package[@name='org.acra.collector']/class[@name='MediaCodecListCollector$CodecType']/field[@name='MPEG4']"
			[Register ("MPEG4")]
			public static unsafe global::Org.Acra.Collector.MediaCodecListCollector.CodecType Mpeg4 {
				get {
					if (id_MPEG4 == IntPtr.Zero)
						id_MPEG4 = JNIEnv.GetStaticFieldID (class_ref, "MPEG4", "Lorg/acra/collector/MediaCodecListCollector$CodecType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, id_MPEG4);
					return global::Java.Lang.Object.GetObject<global::Org.Acra.Collector.MediaCodecListCollector.CodecType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (id_MPEG4 == IntPtr.Zero)
						id_MPEG4 = JNIEnv.GetStaticFieldID (class_ref, "MPEG4", "Lorg/acra/collector/MediaCodecListCollector$CodecType;");
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, id_MPEG4, native_value);
					JNIEnv.DeleteLocalRef (native_value);
				}
			}

		}

	}
}
#pragma warning restore 1591
