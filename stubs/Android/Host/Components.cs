// Part of the stand-in of Mono.Android (host): services, broadcasts, system services,
// notifications, toasts, dialogs, and the sync framework's scheduling of sync adapters.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Accounts;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Host
{
	public static partial class AppHost
	{
		#region Services

		/// <summary>
		/// Hosts the app's services, broadcasts, system services, notifications, toasts and
		/// dialogs. Each service type has one record: it is created on first start or bind and
		/// destroyed once it is neither started nor bound. Broadcasts go, in priority order, to
		/// registered receivers and to a fresh instance of each matching manifest receiver. System
		/// service objects are made once per name and cached. SyncScheduler runs the sync adapter
		/// found through BindByAction on timer threads, which wait on the main thread for the
		/// binder.
		/// </summary>
		static Component ResolveService(Intent intent)
		{
			if (intent.Component != null)
				return components.FirstOrDefault(c => c.Type == intent.Component && typeof(Service).IsAssignableFrom(c.Type));
			// An implicit intent is resolved here by its action alone. For apps targeting Android
			// 5.0 or later, Android throws IllegalArgumentException when startService or
			// bindService gets an implicit intent.
			return intent.Action == null ? null : components.FirstOrDefault(c => typeof(Service).IsAssignableFrom(c.Type) && c.Filters.Any(f => f.Actions != null && f.Actions.Contains(intent.Action)));
		}

		static ServiceRecord ServiceFor(Type type, bool create)
		{
			ServiceRecord rec;
			if (services.TryGetValue(type, out rec) || !create)
				return rec;
			var service = (Service)Create(type);
			service.Attach(Application);
			rec = new ServiceRecord { Instance = service };
			services[type] = rec;
			service.OnCreate();
			return rec;
		}

		internal static ComponentName StartService(Context from, Intent intent)
		{
			var target = ResolveService(intent);
			if (target == null)
				return null;
			var copy = new Intent(intent);
			Post(() => Try(() => {
				var rec = ServiceFor(target.Type, true);
				rec.Started = true;
				rec.Instance.OnStartCommand(copy, StartCommandFlags.None, ++rec.LastStartId);
			}));
			return new ComponentName(from, target.Type);
		}

		internal static bool StopService(Intent intent)
		{
			var target = ResolveService(intent);
			if (target == null)
				return false;
			bool running = services.ContainsKey(target.Type);
			Post(() => {
				var rec = ServiceFor(target.Type, false);
				if (rec == null)
					return;
				rec.Started = false;
				DestroyServiceIfUnused(target.Type, rec);
			});
			return running;
		}

		internal static bool StopServiceInstance(Service service, int startId)
		{
			var rec = services.Values.FirstOrDefault(r => r.Instance == service);
			if (rec == null || startId >= 0 && startId != rec.LastStartId)
				return false;
			Post(() => {
				if (startId >= 0 && startId != rec.LastStartId)
					return;
				rec.Started = false;
				DestroyServiceIfUnused(service.GetType(), rec);
			});
			return true;
		}

		static void DestroyServiceIfUnused(Type type, ServiceRecord rec)
		{
			if (rec.Started || rec.Connections.Count > 0)
				return;
			services.Remove(type);
			Try(() => rec.Instance.OnDestroy());
		}

		internal static bool BindService(Context from, Intent intent, IServiceConnection conn, Bind flags)
		{
			var target = ResolveService(intent);
			if (target == null)
				return false;
			var copy = new Intent(intent);
			Post(() => Try(() => {
				var rec = ServiceFor(target.Type, (flags & Bind.AutoCreate) != 0);
				if (rec == null)
					return;
				if (rec.Binder == null)
					rec.Binder = rec.Instance.OnBind(copy);
				if (!rec.Connections.Contains(conn))
					rec.Connections.Add(conn);
				conn.OnServiceConnected(new ComponentName(from, target.Type), rec.Binder);
			}));
			return true;
		}

		internal static void UnbindService(IServiceConnection conn)
		{
			Post(() => {
				foreach (var kv in services.ToList()) {
					if (!kv.Value.Connections.Remove(conn))
						continue;
					if (kv.Value.Connections.Count == 0) {
						// OnUnbind gets null here, where Android passes the intent the service was
						// bound with.
						Try(() => kv.Value.Instance.OnUnbind(null));
						kv.Value.Binder = null;
					}
					DestroyServiceIfUnused(kv.Key, kv.Value);
				}
			});
		}

		/// <summary>The binder of the service with this action (for the sync framework), created if needed.</summary>
		internal static IBinder BindByAction(string action)
		{
			IBinder binder = null;
			main.RunAndWait(() => {
				var target = ResolveService(new Intent(action));
				if (target == null)
					return;
				var rec = ServiceFor(target.Type, true);
				if (rec.Binder == null)
					rec.Binder = rec.Instance.OnBind(new Intent(action));
				binder = rec.Binder;
			});
			return binder;
		}

		#endregion

		#region Broadcasts

		internal static void SendBroadcast(Context from, Intent intent, bool ordered)
		{
			var copy = new Intent(intent);
			Post(() => Deliver(copy, ordered));
		}

		static void Deliver(Intent intent, bool ordered)
		{
			var targets = new List<Tuple<int, BroadcastReceiver, Context>>();
			List<Tuple<BroadcastReceiver, IntentFilter, Context>> registered;
			lock (receivers)
				registered = receivers.ToList();
			foreach (var r in registered)
				if (r.Item2.Matches(intent))
					targets.Add(Tuple.Create(r.Item2.Priority, r.Item1, r.Item3));
			foreach (var c in components.Where(c => typeof(BroadcastReceiver).IsAssignableFrom(c.Type))) {
				int priority;
				if (intent.Component == c.Type)
					priority = 0;
				else if (intent.Component == null && intent.Action != null && c.Filters.Any(f => f.Actions != null && f.Actions.Contains(intent.Action)))
					priority = c.Filters.Where(f => f.Actions.Contains(intent.Action)).Max(f => f.Priority);
				else
					continue;
				try {
					targets.Add(Tuple.Create(priority, (BroadcastReceiver)Create(c.Type), (Context)Application));
				} catch (Exception e) {
					ReportCrash(e);
				}
			}
			foreach (var t in targets.OrderByDescending(t => t.Item1)) {
				var receiver = t.Item2;
				receiver.Ordered = ordered;
				receiver.Aborted = false;
				Try(() => receiver.OnReceive(t.Item3, intent));
				if (ordered && receiver.Aborted)
					break;
			}
		}

		/// <summary>Registers the receiver; connectivity is a sticky broadcast, handed over at once.</summary>
		internal static Intent RegisterReceiver(Context context, BroadcastReceiver receiver, IntentFilter filter)
		{
			Intent sticky = null;
			// Connectivity is the only sticky broadcast here, and it always reports a connection.
			// Android keeps other sticky broadcasts, such as the battery state, and reports the
			// real network.
			if (filter.HasAction(Android.Net.ConnectivityManager.ConnectivityAction))
				sticky = new Intent(Android.Net.ConnectivityManager.ConnectivityAction).PutExtra(Android.Net.ConnectivityManager.ExtraNoConnectivity, false);
			if (receiver == null)
				return sticky;
			lock (receivers)
				receivers.Add(Tuple.Create(receiver, filter, context));
			if (sticky != null)
				Post(() => Try(() => receiver.OnReceive(context, sticky)));
			return sticky;
		}

		internal static void UnregisterReceiver(BroadcastReceiver receiver)
		{
			lock (receivers) {
				if (receivers.RemoveAll(r => r.Item1 == receiver) == 0)
					throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + receiver);
			}
		}

		#endregion

		#region System services

		internal static Java.Lang.Object GetSystemService(Context context, string name)
		{
			switch (name) {
			case Context.LayoutInflaterService:
				return Android.Views.LayoutInflater.From(context);
			case Context.AccountService:
				return AccountManager.Get(context);
			}
			lock (systemServices) {
				object s;
				if (!systemServices.TryGetValue(name, out s)) {
					s = NewSystemService(name);
					if (s != null)
						systemServices[name] = s;
				}
				return (Java.Lang.Object)s;
			}
		}

		static object NewSystemService(string name)
		{
			switch (name) {
			case Context.AlarmService: return new AlarmManager();
			case Context.NotificationService: return new NotificationManager();
			case Context.ConnectivityService: return new Android.Net.ConnectivityManager();
			case Context.VibratorService: return new Vibrator();
			case Context.TelephonyService: return new Android.Telephony.TelephonyManager();
			case Context.AudioService: return new Android.Media.AudioManager();
			case Context.InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
			case Context.WindowService: return new Android.Views.WindowManager();
			// Any other name gives null here, where Android returns a manager for many more, such
			// as the clipboard.
			default: return null;
			}
		}

		#endregion

		#region Notifications, toasts, dialogs

		static string Key(string tag, int id)
		{
			return (tag ?? "") + ":" + id;
		}

		internal static void Notify(string tag, int id, Notification notification)
		{
			lock (output) {
				notifications.RemoveAll(n => n.Item1 == Key(tag, id));
				notifications.Add(Tuple.Create(Key(tag, id), notification));
			}
			Print("notification: " + notification);
		}

		internal static void CancelNotification(string tag, int id)
		{
			int n;
			lock (output)
				n = notifications.RemoveAll(x => x.Item1 == Key(tag, id));
			if (n > 0)
				Print("notification cancelled: " + Key(tag, id));
		}

		internal static void CancelAllNotifications()
		{
			lock (output)
				notifications.Clear();
		}

		static void OnToast(Android.Widget.Toast toast)
		{
			var text = toast.Text;
			lock (output)
				toasts.Add(text);
			Print("toast: " + text);
		}

		internal static void DialogShown(Dialog dialog)
		{
			dialogs.Remove(dialog);
			dialogs.Add(dialog);
			var title = dialog.TitleText ?? dialog.MessageText;
			Print("dialog: " + dialog.GetType().Name + (string.IsNullOrEmpty(title) ? "" : " \"" + title + "\""));
		}

		internal static void DialogDismissed(Dialog dialog)
		{
			if (dialogs.Remove(dialog))
				Print("dialog closed: " + dialog.GetType().Name);
		}

		/// <summary>Dialogs on the screen: those of the current activity, and those not of an activity.</summary>
		static IEnumerable<Dialog> VisibleDialogs {
			get {
				var current = CurrentActivity;
				return dialogs.Where(d => d.IsShowing && (OwnerOf(d.Context) == null || OwnerOf(d.Context) == current)).ToList();
			}
		}

		static Dialog TopDialog { get { return VisibleDialogs.LastOrDefault(); } }

		static Activity OwnerOf(Context context)
		{
			for (int guard = 0; context != null && guard < 10; guard++) {
				var activity = context as Activity;
				if (activity != null)
					return activity;
				var wrapper = context as ContextWrapper;
				context = wrapper == null ? null : wrapper.BaseContext;
			}
			return null;
		}

		#endregion
	}

	/// <summary>The sync framework: syncs asked for by the app, and periodic ones, run the app's sync
	/// adapter (the service with the "android.content.SyncAdapter" action) on a thread of their own.</summary>
	internal static class SyncScheduler
	{
		const string SyncAction = "android.content.SyncAdapter";
		static readonly Dictionary<string, bool> syncable = new Dictionary<string, bool>();
		static readonly Dictionary<string, bool> automatic = new Dictionary<string, bool>();
		static readonly Dictionary<string, Timer> periodic = new Dictionary<string, Timer>();

		static string Key(Account account, string authority)
		{
			return (account == null ? "" : account.Type + "/" + account.Name) + "@" + authority;
		}

		public static void SetSyncable(Account account, string authority, bool value) { lock (syncable) syncable[Key(account, authority)] = value; }
		public static bool IsSyncable(Account account, string authority) { lock (syncable) { bool v; return syncable.TryGetValue(Key(account, authority), out v) && v; } }
		public static void SetAutomatic(Account account, string authority, bool value) { lock (syncable) automatic[Key(account, authority)] = value; }
		public static bool IsAutomatic(Account account, string authority) { lock (syncable) { bool v; return automatic.TryGetValue(Key(account, authority), out v) && v; } }

		public static void AddPeriodic(Account account, string authority, Bundle extras, long seconds)
		{
			var key = Key(account, authority);
			var period = TimeSpan.FromSeconds(Math.Max(60, seconds));
			lock (syncable) {
				Timer old;
				if (periodic.TryGetValue(key, out old))
					old.Dispose();
				periodic[key] = new Timer(_ => {
					if (IsAutomatic(account, authority))
						Run(account, authority, extras);
				}, null, period, period);
			}
		}

		static void Run(Account account, string authority, Bundle extras)
		{
			if (!AppHost.IsRunning || !IsSyncable(account, authority))
				return;
			try {
				var binder = AppHost.BindByAction(SyncAction) as AbstractThreadedSyncAdapter.SyncBinder;
				if (binder != null)
					binder.Adapter.OnPerformSync(account, extras ?? new Bundle(), authority, new ContentProviderClient(), new SyncResult());
			} catch (Exception e) {
				AppHost.ReportCrash(e);
			}
		}

		public static void Clear()
		{
			lock (syncable) {
				foreach (var t in periodic.Values)
					t.Dispose();
				periodic.Clear();
				syncable.Clear();
				automatic.Clear();
			}
		}
	}
}
