// Part of the stand-in of Mono.Android: the Java exception and error classes that are thrown or
// caught here (Java.Lang.Exception, RuntimeException and the rest), each a Throwable.
using System;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Exception", DoNotGenerateAcw = true)]
	public class Exception : Throwable
	{
		public Exception () {}
		public Exception (string message) : base (message) {}
		public Exception (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("java/lang/RuntimeException", DoNotGenerateAcw = true)]
	public class RuntimeException : Exception
	{
		public RuntimeException () {}
		public RuntimeException (string message) : base (message) {}
		public RuntimeException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("java/lang/NullPointerException", DoNotGenerateAcw = true)]
	public class NullPointerException : RuntimeException
	{
		public NullPointerException () {}
		public NullPointerException (string message) : base (message) {}
		public NullPointerException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("java/lang/IllegalArgumentException", DoNotGenerateAcw = true)]
	public class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException () {}
		public IllegalArgumentException (string message) : base (message) {}
		public IllegalArgumentException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("java/lang/SecurityException", DoNotGenerateAcw = true)]
	public class SecurityException : RuntimeException
	{
		/// <summary>
		/// Only the message constructor exists in this stub, while Mono.Android's SecurityException
		/// can also be made with no arguments.
		/// </summary>
		public SecurityException (string message) : base (message) {}
	}

	[Register ("java/lang/IndexOutOfBoundsException", DoNotGenerateAcw = true)]
	public class IndexOutOfBoundsException : RuntimeException
	{
		public IndexOutOfBoundsException () {}
		public IndexOutOfBoundsException (string message) : base (message) {}
		public IndexOutOfBoundsException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("java/lang/ArrayIndexOutOfBoundsException", DoNotGenerateAcw = true)]
	public class ArrayIndexOutOfBoundsException : IndexOutOfBoundsException
	{
		public ArrayIndexOutOfBoundsException () {}
		public ArrayIndexOutOfBoundsException (string message) : base (message) {}
		public ArrayIndexOutOfBoundsException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("java/lang/InterruptedException", DoNotGenerateAcw = true)]
	public class InterruptedException : Exception
	{
		public InterruptedException () {}
		public InterruptedException (string message) : base (message) {}
		public InterruptedException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("java/lang/Error", DoNotGenerateAcw = true)]
	public class Error : Throwable
	{
		public Error () {}
		public Error (string message) : base (message) {}
		public Error (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("java/lang/VirtualMachineError", DoNotGenerateAcw = true)]
	public abstract class VirtualMachineError : Error
	{
		protected VirtualMachineError () {}
		protected VirtualMachineError (string message) : base (message) {}
		protected VirtualMachineError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("java/lang/OutOfMemoryError", DoNotGenerateAcw = true)]
	public class OutOfMemoryError : VirtualMachineError
	{
		public OutOfMemoryError () {}
		public OutOfMemoryError (string message) : base (message) {}
		public OutOfMemoryError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
