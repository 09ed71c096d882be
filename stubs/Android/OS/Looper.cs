// Part of the stand-in of Mono.Android (host): Android.OS.Looper, Handler, HandlerThread, SystemClock.
// A looper is a real message queue run by one thread; the host's main thread runs the main looper.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
	public class Looper : Java.Lang.Object
	{
		[ThreadStatic] static Looper current;
		static Looper main;

		class Entry
		{
			public long When;
			public long Seq;
			public Action Run;
			public object Callback;
			public object Token;
			public Handler Owner;
		}

		readonly List<Entry> queue = new List<Entry>();
		long seq;
		bool quitting;
		internal Thread Thread { get; private set; }

		Looper()
		{
			Thread = Thread.CurrentThread;
		}

		public static void Prepare()
		{
			if (current != null)
				throw new Java.Lang.RuntimeException("Only one Looper may be created per thread");
			current = new Looper();
		}

		public static void PrepareMainLooper()
		{
			Prepare();
			main = current;
		}

		public static Looper MainLooper { get { return main; } }

		public static Looper MyLooper()
		{
			return current;
		}

		/// <summary>Runs the current thread's queue until Quit.</summary>
		public static void Loop()
		{
			var looper = current;
			if (looper == null)
				throw new Java.Lang.RuntimeException("No Looper; Looper.Prepare() wasn't called on this thread.");
			looper.Run();
		}

		void Run()
		{
			while (true) {
				Entry next = null;
				lock (queue) {
					while (next == null) {
						if (quitting)
							return;
						if (queue.Count == 0) {
							Monitor.Wait(queue);
							continue;
						}
						long now = SystemClock.UptimeMillis();
						if (queue[0].When <= now) {
							next = queue[0];
							queue.RemoveAt(0);
						} else {
							Monitor.Wait(queue, (int)Math.Min(queue[0].When - now, int.MaxValue));
						}
					}
				}
				try {
					next.Run();
				} catch (Exception e) {
					Host.AppHost.ReportCrash(e);
				}
			}
		}

		public void Quit()
		{
			lock (queue) {
				quitting = true;
				queue.Clear();
				Monitor.PulseAll(queue);
			}
		}

		internal bool IsCurrentThread { get { return Thread == Thread.CurrentThread; } }

		/// <summary>True while a message is waiting that is due now.</summary>
		internal bool HasDueMessages {
			get {
				lock (queue)
					return queue.Count > 0 && queue[0].When <= SystemClock.UptimeMillis();
			}
		}

		internal void Enqueue(Handler owner, Action run, object callback, object token, long when)
		{
			lock (queue) {
				if (quitting)
					return;
				var e = new Entry { When = when, Seq = seq++, Run = run, Callback = callback, Token = token, Owner = owner };
				int i = queue.Count;
				while (i > 0 && queue[i - 1].When > when)
					i--;
				queue.Insert(i, e);
				Monitor.PulseAll(queue);
			}
		}

		internal void Remove(Handler owner, object callback, object token)
		{
			lock (queue) {
				queue.RemoveAll(e => e.Owner == owner && (callback == null || Equals(e.Callback, callback)) && (token == null || Equals(e.Token, token)));
			}
		}

		/// <summary>Runs the action on this looper's thread and waits for it (directly when already there).</summary>
		internal void RunAndWait(Action action, int timeoutMs = Timeout.Infinite)
		{
			if (IsCurrentThread) {
				action();
				return;
			}
			Exception error = null;
			using (var done = new ManualResetEventSlim()) {
				Enqueue(null, () => {
					try {
						action();
					} catch (Exception e) {
						error = e;
					} finally {
						done.Set();
					}
				}, null, null, SystemClock.UptimeMillis());
				if (!done.Wait(timeoutMs))
					throw new TimeoutException("The main thread did not answer in time.");
			}
			if (error != null)
				throw new AggregateException(error);
		}
	}

	public class Handler : Java.Lang.Object
	{
		readonly Looper looper;

		/// <summary>
		/// On a thread without a looper this stub falls back to the main looper, unlike Android,
		/// whose no-argument Handler throws there.
		/// </summary>
		public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper)
		{
		}

		public Handler(Looper looper)
		{
			if (looper == null)
				throw new Java.Lang.RuntimeException("Can't create handler inside thread that has not called Looper.prepare()");
			this.looper = looper;
		}

		public Handler(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : this()
		{
		}

		public Looper Looper { get { return looper; } }

		public bool Post(Action action)
		{
			return PostAtTime(action, null, SystemClock.UptimeMillis());
		}

		public bool Post(Java.Lang.IRunnable runnable)
		{
			looper.Enqueue(this, runnable.Run, runnable, null, SystemClock.UptimeMillis());
			return true;
		}

		public bool PostDelayed(Action action, long delayMillis)
		{
			return PostAtTime(action, null, SystemClock.UptimeMillis() + Math.Max(0, delayMillis));
		}

		public bool PostDelayed(Java.Lang.IRunnable runnable, long delayMillis)
		{
			looper.Enqueue(this, runnable.Run, runnable, null, SystemClock.UptimeMillis() + Math.Max(0, delayMillis));
			return true;
		}

		public bool PostAtTime(Action action, Java.Lang.Object token, long uptimeMillis)
		{
			// This stub always returns true, even after the looper has quit and the message is
			// dropped. Android returns false in that case.
			looper.Enqueue(this, action, action, token, uptimeMillis);
			return true;
		}

		public void RemoveCallbacks(Action action)
		{
			looper.Remove(this, action, null);
		}

		public void RemoveCallbacks(Java.Lang.IRunnable runnable)
		{
			looper.Remove(this, runnable, null);
		}
	}

	public class HandlerThread : Java.Lang.Thread
	{
		Looper looper;
		readonly ManualResetEventSlim prepared = new ManualResetEventSlim();

		public HandlerThread(string name) : base(name)
		{
		}

		/// <summary>
		/// This stub ignores the priority, unlike Android, which applies it to the thread.
		/// </summary>
		public HandlerThread(string name, int priority) : base(name)
		{
		}

		protected virtual void OnLooperPrepared()
		{
		}

		public override void Run()
		{
			Looper.Prepare();
			looper = Looper.MyLooper();
			prepared.Set();
			OnLooperPrepared();
			Looper.Loop();
		}

		/// <summary>Waits until the thread has prepared its looper, as Android does.</summary>
		public Looper Looper {
			get {
				if (!IsAlive && looper == null)
					return null;
				prepared.Wait();
				return looper;
			}
		}

		public bool Quit()
		{
			var l = Looper;
			if (l == null)
				return false;
			l.Quit();
			return true;
		}
	}

	public static class SystemClock
	{
		static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

		/// <summary>
		/// This stub counts from the first use of SystemClock in the process, not from boot as
		/// Android does.
		/// </summary>
		public static long UptimeMillis()
		{
			return clock.ElapsedMilliseconds;
		}

		public static long ElapsedRealtime()
		{
			return System.Environment.TickCount64;
		}

		public static void Sleep(long ms)
		{
			Thread.Sleep((int)ms);
		}
	}
}
