// Part of the stand-in of Mono.Android: Java.Lang.IRunnable and Java.Lang.Runnable, a task that
// handlers, threads and views run.
using System;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Runnable", "", "Java.Lang.Runnable")]
	public partial interface IRunnable : IJavaObject
	{
		void Run ();
	}

	[Register ("java/lang/Runnable", DoNotGenerateAcw = true)]
	public sealed class Runnable : Object, IRunnable
	{
		readonly Action handler;

		internal Runnable (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public Runnable (Action handler)
		{
			if (handler == null)
				throw new ArgumentNullException ("handler");
			this.handler = handler;
		}

		public void Run ()
		{
			if (handler != null)
				handler ();
		}
	}
}
