// Part of the stand-in of Mono.Android: Java.Lang.Throwable, a .NET exception that is also a
// Java object. Like Java.Lang.Object it has a handle and is remembered as that handle's peer.
using System;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Throwable", DoNotGenerateAcw = true)]
	public partial class Throwable : System.Exception, IJavaObject, IDisposable
	{
		IntPtr handle;

		public Throwable ()
		{
			SetHandle (JNIEnv.NewHandle (null), JniHandleOwnership.TransferLocalRef);
		}

		public Throwable (string message)
			: base (message)
		{
			SetHandle (JNIEnv.NewHandle (null), JniHandleOwnership.TransferLocalRef);
		}

		public Throwable (IntPtr javaReference, JniHandleOwnership transfer)
		{
			SetHandle (javaReference, transfer);
		}

		public IntPtr Handle {
			get { return handle; }
		}

		protected virtual IntPtr ThresholdClass {
			get { return JNIEnv.FindClass ("java/lang/Throwable"); }
		}

		protected virtual Type ThresholdType {
			get { return typeof (Throwable); }
		}

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			Object.Unregister (handle, this);
			handle = value;
			Object.Register (handle, this);
		}

		/// <summary>
		/// As Java does: the throwable and its stack trace, on the error output.
		/// </summary>
		public void PrintStackTrace ()
		{
			Console.Error.WriteLine (ToString ());
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			Object.Unregister (handle, this);
			handle = IntPtr.Zero;
		}
	}
}
