/*
 * Exposes the Java class org/acra/util/ReportUtils to .NET through JNI. The class is found once
 * through class_ref and kept in java_class_handle. Each static member looks up its Java method ID
 * on first use and keeps it in its own static field. It then calls the Java static method and
 * converts the result: a Java long comes back as a C# long, and a Java string is copied into a
 * .NET string. Context and SparseArray arguments are passed as JNI object references, and no
 * wrapper state apart from the handle is involved.
 */
using System;
using Android.Runtime;

namespace Org.Acra.Util {

	// Metadata.xml XPath class reference: path="/api/package[@name='org.acra.util']/class[@name='ReportUtils']"
	[global::Android.Runtime.Register ("org/acra/util/ReportUtils", DoNotGenerateAcw=true)]
	public sealed class ReportUtils : global::Java.Lang.Object {
		/// <summary>
		/// Filled by JNIEnv.FindClass on the first read of class_ref and reused by later reads, so
		/// every method ID below is resolved against the same class reference.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Each ID stays zero until its member first runs; a zero value is the only sign that the
		/// lookup is still needed, so clearing one just forces a fresh lookup.
		/// </summary>
		static IntPtr id_ctor;
		static IntPtr id_getAvailableInternalMemorySize;
		static IntPtr id_getLocalIpAddress;
		static IntPtr id_getTotalInternalMemorySize;
		static IntPtr id_getApplicationFilePath_Landroid_content_Context_;
		static IntPtr id_getDeviceId_Landroid_content_Context_;
		static IntPtr id_sparseArrayToString_Landroid_util_SparseArray_;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/acra/util/ReportUtils", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report to the Java.Lang.Object base the Java class and
		/// .NET type that this wrapper binds.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ReportUtils); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether the wrapper takes over that
		/// reference or leaves it with the caller.
		/// </summary>
		internal ReportUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.acra.util']/class[@name='ReportUtils']/constructor[@name='ReportUtils' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ReportUtils () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a handle is already attached, so a second Java object is not
			// created for the same wrapper.
			if (Handle != IntPtr.Zero)
				return;

			try {
				if (GetType () != typeof (ReportUtils)) {
					SetHandle (
							JNIEnv.CreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					return;
				}

				// Looks up the no-argument Java constructor once, creates the object, and passes
				// its local reference to the wrapper with TransferLocalRef, so the wrapper owns it
				// from then on.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						JNIEnv.NewObject (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.util']/class[@name='ReportUtils']/method[@name='getAvailableInternalMemorySize' and count(parameter)=0]"
		public static unsafe long AvailableInternalMemorySize {
			[Register ("getAvailableInternalMemorySize", "()J", "GetGetAvailableInternalMemorySizeHandler")]
			get {
				// Looks up the ()J method once; the Java long it returns maps directly to a C#
				// long without conversion.
				if (id_getAvailableInternalMemorySize == IntPtr.Zero)
					id_getAvailableInternalMemorySize = JNIEnv.GetStaticMethodID (class_ref, "getAvailableInternalMemorySize", "()J");
				try {

					return JNIEnv.CallStaticLongMethod  (class_ref, id_getAvailableInternalMemorySize);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.util']/class[@name='ReportUtils']/method[@name='getLocalIpAddress' and count(parameter)=0]"
		public static unsafe string LocalIpAddress {
			[Register ("getLocalIpAddress", "()Ljava/lang/String;", "GetGetLocalIpAddressHandler")]
			get {
				if (id_getLocalIpAddress == IntPtr.Zero)
					id_getLocalIpAddress = JNIEnv.GetStaticMethodID (class_ref, "getLocalIpAddress", "()Ljava/lang/String;");
				try {
					// With TransferLocalRef, GetString releases the local reference to the
					// returned Java string after copying it, so repeated reads do not pile up
					// local references.
					return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getLocalIpAddress), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.util']/class[@name='ReportUtils']/method[@name='getTotalInternalMemorySize' and count(parameter)=0]"
		public static unsafe long TotalInternalMemorySize {
			[Register ("getTotalInternalMemorySize", "()J", "GetGetTotalInternalMemorySizeHandler")]
			get {
				if (id_getTotalInternalMemorySize == IntPtr.Zero)
					id_getTotalInternalMemorySize = JNIEnv.GetStaticMethodID (class_ref, "getTotalInternalMemorySize", "()J");
				try {

					return JNIEnv.CallStaticLongMethod  (class_ref, id_getTotalInternalMemorySize);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.util']/class[@name='ReportUtils']/method[@name='getApplicationFilePath' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getApplicationFilePath", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetApplicationFilePath (global::Android.Content.Context p0)
		{
			if (id_getApplicationFilePath_Landroid_content_Context_ == IntPtr.Zero)
				id_getApplicationFilePath_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "getApplicationFilePath", "(Landroid/content/Context;)Ljava/lang/String;");
			try {
				// The JValue array must match the JNI signature in order and type; here its one
				// slot carries the Context as an object reference.
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (p0);
				var __rsval = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getApplicationFilePath_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
				return __rsval;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.util']/class[@name='ReportUtils']/method[@name='getDeviceId' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getDeviceId", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetDeviceId (global::Android.Content.Context p0)
		{
			if (id_getDeviceId_Landroid_content_Context_ == IntPtr.Zero)
				id_getDeviceId_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "getDeviceId", "(Landroid/content/Context;)Ljava/lang/String;");
			try {
				// Same argument packing as GetApplicationFilePath: one slot, holding the Context
				// reference.
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (p0);
				var __rsval = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getDeviceId_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
				return __rsval;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.util']/class[@name='ReportUtils']/method[@name='sparseArrayToString' and count(parameter)=1 and parameter[1][@type='android.util.SparseArray']]"
		[Register ("sparseArrayToString", "(Landroid/util/SparseArray;)Ljava/lang/String;", "")]
		public static unsafe string SparseArrayToString (global::Android.Util.SparseArray p0)
		{
			if (id_sparseArrayToString_Landroid_util_SparseArray_ == IntPtr.Zero)
				id_sparseArrayToString_Landroid_util_SparseArray_ = JNIEnv.GetStaticMethodID (class_ref, "sparseArrayToString", "(Landroid/util/SparseArray;)Ljava/lang/String;");
			try {
				// The SparseArray is passed as a JNI object reference, and the returned Java
				// string is copied and released in the same way as the other string members.
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (p0);
				var __rsval = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_sparseArrayToString_Landroid_util_SparseArray_, __args), JniHandleOwnership.TransferLocalRef);
				return __rsval;
			} finally {
			}
		}

	}
}
