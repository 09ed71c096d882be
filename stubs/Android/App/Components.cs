// Part of the stand-in of Mono.Android (host): services, notifications, pending intents and alarms.
// The host runs services on the main thread (IntentService work on its own thread), prints
// notifications on the console as they are posted, and fires alarms from a timer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Host;

namespace Android.App
{
	public enum StartCommandResult
	{
		StickyCompatibility = 0,
		Sticky = 1,
		NotSticky = 2,
		RedeliverIntent = 3,
	}

	[Flags]
	public enum StartCommandFlags
	{
		None = 0,
		Redelivery = 1,
		Retry = 2,
	}

	public abstract class Service : ContextWrapper
	{
		protected Service()
		{
		}

		protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public Application Application { get { return AppHost.Application; } }

		public virtual void OnCreate()
		{
		}

		[Obsolete]
		public virtual void OnStart(Intent intent, int startId)
		{
		}

		public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
		{
			OnStart(intent, startId);
			return StartCommandResult.Sticky;
		}

		public abstract IBinder OnBind(Intent intent);

		public virtual bool OnUnbind(Intent intent)
		{
			return false;
		}

		public virtual void OnDestroy()
		{
		}

		public void StopSelf()
		{
			AppHost.StopServiceInstance(this, -1);
		}

		public void StopSelf(int startId)
		{
			AppHost.StopServiceInstance(this, startId);
		}

	}

	/// <summary>Handles each start intent in turn on a worker thread, then stops itself.</summary>
	public abstract class IntentService : Service
	{
		readonly string name;
		HandlerThread thread;
		Handler handler;

		protected IntentService()
		{
		}

		protected IntentService(string name)
		{
			this.name = name;
		}

		protected IntentService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		protected abstract void OnHandleIntent(Intent intent);

		public override void OnCreate()
		{
			base.OnCreate();
			thread = new HandlerThread("IntentService[" + (name ?? GetType().Name) + "]");
			thread.Start();
			handler = new Handler(thread.Looper);
		}

		public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
		{
			handler.Post(() => {
				try {
					OnHandleIntent(intent);
				} finally {
					StopSelf(startId);
				}
			});
			// Always NotSticky in this stub, which has no SetIntentRedelivery; on Android an
			// IntentService with intent redelivery turned on returns RedeliverIntent instead.
			return StartCommandResult.NotSticky;
		}

		public override void OnDestroy()
		{
			if (thread != null)
				thread.Quit();
			base.OnDestroy();
		}

		public override IBinder OnBind(Intent intent)
		{
			return null;
		}
	}

	[Flags]
	public enum NotificationDefaults
	{
		All = -1,
		Sound = 1,
		Vibrate = 2,
		Lights = 4,
	}

	[Flags]
	public enum NotificationFlags
	{
		ShowLights = 1,
		OngoingEvent = 2,
		Insistent = 4,
		OnlyAlertOnce = 8,
		AutoCancel = 16,
		NoClear = 32,
	}

	public class Notification : Java.Lang.Object, IParcelable
	{
		public Notification()
		{
			When = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		public string ContentTitle { get; set; }
		public string ContentText { get; set; }
		public string ContentInfo { get; set; }
		public string BigText { get; set; }
		public IList<string> Lines { get; set; }
		public string TickerText { get; set; }
		public PendingIntent ContentIntent { get; set; }
		public NotificationFlags Flags { get; set; }
		public NotificationDefaults Defaults { get; set; }
		public int Icon { get; set; }
		public long When { get; set; }
		public IList<Tuple<int, string, PendingIntent>> Actions { get; set; }

		/// <summary>
		/// This console text differs from Android's Notification.toString, which gives a dump of
		/// fields rather than the title and text.
		/// </summary>
		public override string ToString()
		{
			var text = ContentTitle ?? TickerText ?? "";
			if (!string.IsNullOrEmpty(ContentText))
				text += ": " + ContentText;
			if (!string.IsNullOrEmpty(BigText) && BigText != ContentText)
				text += " (" + BigText.Replace('\n', ' ') + ")";
			if (Lines != null && Lines.Count > 0)
				text += " [" + string.Join("; ", Lines) + "]";
			return text;
		}
	}

	public class NotificationManager : Java.Lang.Object
	{
		internal NotificationManager()
		{
		}

		public void Notify(int id, Notification notification)
		{
			Notify(null, id, notification);
		}

		public void Notify(string tag, int id, Notification notification)
		{
			AppHost.Notify(tag, id, notification);
		}

		public void Cancel(int id)
		{
			Cancel(null, id);
		}

		public void Cancel(string tag, int id)
		{
			AppHost.CancelNotification(tag, id);
		}

		public void CancelAll()
		{
			AppHost.CancelAllNotifications();
		}
	}

	[Flags]
	public enum PendingIntentFlags
	{
		OneShot = 1073741824,
		NoCreate = 536870912,
		CancelCurrent = 268435456,
		UpdateCurrent = 134217728,
		Immutable = 67108864,
	}

	public sealed class PendingIntent : Java.Lang.Object
	{
		internal enum Kind { Activity, Broadcast }

		readonly Context context;
		readonly Kind kind;
		readonly int requestCode;
		Intent[] intents;

		PendingIntent(Context context, Kind kind, int requestCode, Intent[] intents)
		{
			this.context = context;
			this.kind = kind;
			this.requestCode = requestCode;
			this.intents = intents;
		}

		/// <summary>
		/// The flags argument is ignored here, so every call builds a new pending intent; on
		/// Android NoCreate returns null when no matching one exists, and UpdateCurrent or
		/// CancelCurrent act on the existing one.
		/// </summary>
		public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent(context, Kind.Activity, requestCode, new[] { new Intent(intent) });
		}

		public static PendingIntent GetActivities(Context context, int requestCode, Intent[] intents, PendingIntentFlags flags)
		{
			return new PendingIntent(context, Kind.Activity, requestCode, intents.Select(i => new Intent(i)).ToArray());
		}

		public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent(context, Kind.Broadcast, requestCode, new[] { new Intent(intent) });
		}

		/// <summary>Does what the app asked for, in the app's name (on the main thread).</summary>
		public void Send()
		{
			new Handler(Looper.MainLooper).Post(() => {
				switch (kind) {
				case Kind.Activity:
					foreach (var i in intents)
						AppHost.StartActivity(AppHost.Application, i, -1, null);
					break;
				default:
					AppHost.SendBroadcast(AppHost.Application, intents[0], false);
					break;
				}
			});
		}

		/// <summary>
		/// Empty in this stub, so a cancelled pending intent can still be sent and still matches;
		/// on Android, cancel makes later sends fail with a CanceledException.
		/// </summary>
		public void Cancel()
		{
		}

		/// <summary>Two pending intents are the same when kind, request code and intent (action, class, data) match.</summary>
		public override bool Equals(object obj)
		{
			// Categories are not compared here, unlike Android, whose matching by
			// Intent.filterEquals also compares categories and the package.
			var p = obj as PendingIntent;
			if (p == null || p.kind != kind || p.requestCode != requestCode || p.intents.Length != intents.Length)
				return false;
			for (int i = 0; i < intents.Length; i++) {
				var a = intents[i];
				var b = p.intents[i];
				if (a.Action != b.Action || a.Component != b.Component || !Equals(a.Data, b.Data) || a.Type != b.Type)
					return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			return kind.GetHashCode() ^ requestCode ^ (intents[0].Action ?? "").GetHashCode();
		}
	}

	public enum AlarmType
	{
		RtcWakeup = 0,
		Rtc = 1,
		ElapsedRealtimeWakeup = 2,
		ElapsedRealtime = 3,
	}

	/// <summary>Alarms are timers of the host; a fired alarm sends its pending intent.</summary>
	public class AlarmManager : Java.Lang.Object
	{

		static readonly List<Tuple<PendingIntent, Timer>> alarms = new List<Tuple<PendingIntent, Timer>>();

		internal AlarmManager()
		{
		}

		static long Delay(AlarmType type, long triggerAtMillis)
		{
			long now = type == AlarmType.Rtc || type == AlarmType.RtcWakeup ? DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() : SystemClock.ElapsedRealtime();
			return Math.Max(0, triggerAtMillis - now);
		}

		void Schedule(PendingIntent operation, long delay, long interval)
		{
			Cancel(operation);
			lock (alarms) {
				Timer timer = null;
				timer = new Timer(_ => {
					if (interval <= 0)
						lock (alarms)
							alarms.RemoveAll(a => a.Item2 == timer);
					operation.Send();
				}, null, Timeout.Infinite, Timeout.Infinite);
				alarms.Add(Tuple.Create(operation, timer));
				timer.Change(delay, interval > 0 ? interval : Timeout.Infinite);
			}
		}

		public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
		{
			Schedule(operation, Delay(type, triggerAtMillis), 0);
		}

		public void Cancel(PendingIntent operation)
		{
			lock (alarms) {
				foreach (var a in alarms.Where(a => a.Item1.Equals(operation)).ToList()) {
					a.Item2.Dispose();
					alarms.Remove(a);
				}
			}
		}

		internal static void CancelAll()
		{
			lock (alarms) {
				foreach (var a in alarms)
					a.Item2.Dispose();
				alarms.Clear();
			}
		}
	}
}
