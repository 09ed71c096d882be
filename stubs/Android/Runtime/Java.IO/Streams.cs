// Part of the stand-in of Mono.Android: Java.IO.InputStream and FileDescriptor (types that
// the app and the host pass around) and the Java I/O exceptions.
using System;
using Android.Runtime;

namespace Java.IO
{
	[Register ("java/io/InputStream", DoNotGenerateAcw = true)]
	public abstract partial class InputStream : Java.Lang.Object
	{
		/// <summary>
		/// Unlike Java's InputStream, whose subclasses must implement read(), this stub declares no
		/// read method, so nothing can be read through it.
		/// </summary>
		protected InputStream ()
		{
		}

		protected InputStream (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}

	[Register ("java/io/FileDescriptor", DoNotGenerateAcw = true)]
	public sealed partial class FileDescriptor : Java.Lang.Object
	{
		public FileDescriptor ()
		{
		}

		internal FileDescriptor (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}

	[Register ("java/io/IOException", DoNotGenerateAcw = true)]
	public class IOException : Java.Lang.Exception
	{
		public IOException () {}
		public IOException (string message) : base (message) {}
		public IOException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("java/io/FileNotFoundException", DoNotGenerateAcw = true)]
	public class FileNotFoundException : IOException
	{
		public FileNotFoundException () {}
		public FileNotFoundException (string message) : base (message) {}
		public FileNotFoundException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
