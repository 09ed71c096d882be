// Part of the stand-in of Mono.Android: Java.Lang.Thread, run on a .NET thread. As in Java, an
// exception that leaves Run ends only that thread and is printed; Sleep throws
// InterruptedException when the thread is interrupted.
using System;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Thread", DoNotGenerateAcw = true)]
	public partial class Thread : Object, IRunnable
	{
		static int count;

		System.Threading.Thread thread;

		public Thread ()
			: this ("Thread-" + System.Threading.Interlocked.Increment (ref count))
		{
		}

		public Thread (string threadName)
		{
			Name = threadName;
		}

		protected Thread (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Changing Name after Start leaves the running thread's name as it was, whereas Java's
		/// setName renames a running thread.
		/// </summary>
		public string Name { get; set; }

		public bool IsAlive {
			get {
				var t = thread;
				return t != null && t.IsAlive;
			}
		}

		public virtual void Run ()
		{
		}

		public virtual void Start ()
		{
			lock (this) {
				if (thread != null)
					throw new IllegalThreadStateException ();
				thread = new System.Threading.Thread (RunThread);
				thread.IsBackground = true;
				thread.Name = Name;
				thread.Start ();
			}
		}

		void RunThread ()
		{
			try {
				Run ();
			} catch (System.Exception e) {
				Console.Error.WriteLine ("Exception in thread \"" + Name + "\" " + e);
			}
		}

		public virtual void Interrupt ()
		{
			lock (this) {
				if (thread != null)
					thread.Interrupt ();
			}
		}

		/// <summary>
		/// A negative value fails here with .NET's ArgumentOutOfRangeException, and -1 sleeps
		/// forever, where Java throws IllegalArgumentException.
		/// </summary>
		public static void Sleep (long millis)
		{
			try {
				System.Threading.Thread.Sleep (TimeSpan.FromMilliseconds (millis));
			} catch (System.Threading.ThreadInterruptedException) {
				throw new InterruptedException ();
			}
		}

		[Register ("java/lang/Thread$UncaughtExceptionHandler", "", "")]
		public interface IUncaughtExceptionHandler : IJavaObject
		{
			void UncaughtException (Thread thread, Throwable ex);
		}
	}

	[Register ("java/lang/IllegalThreadStateException", DoNotGenerateAcw = true)]
	public class IllegalThreadStateException : IllegalArgumentException
	{
		public IllegalThreadStateException () {}
	}
}
