// Part of the stand-in of Mono.Android (host): the host that runs an Android app on this machine.
// It reads the app's components from its attributes, creates the [Application] class, starts the
// MainLauncher activity and then runs activities, services and receivers from intents on one main
// thread (a Looper), with the back stack, dialogs, toasts and notifications kept for its console.
//
// Use: AppHost.Start(appAssembly, dataDir) starts the app in this process; AppHost.Execute("screen")
// (or tap/type/item/back/menu/dialog/wait/quit) runs one console command and returns what it
// printed; AppHost.RunConsole() reads commands from standard input until `quit`.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Host
{
	public static partial class AppHost
	{
		sealed class Component
		{
			public Type Type;
			public ActivityAttribute Activity;
			public IntentFilterAttribute[] Filters;
		}

		sealed class ServiceRecord
		{
			public Service Instance;
			public int LastStartId;
			public bool Started;
			public IBinder Binder;
			public readonly List<IServiceConnection> Connections = new List<IServiceConnection>();
		}

		static Assembly appAssembly;
		static string dataDir;
		static Looper main;
		static Thread mainThread;
		static readonly List<Component> components = new List<Component>();
		static readonly List<Activity> stack = new List<Activity>();
		static readonly List<Dialog> dialogs = new List<Dialog>();
		static readonly List<Tuple<BroadcastReceiver, IntentFilter, Context>> receivers = new List<Tuple<BroadcastReceiver, IntentFilter, Context>>();
		static readonly Dictionary<Type, ServiceRecord> services = new Dictionary<Type, ServiceRecord>();
		static readonly List<Tuple<string, Notification>> notifications = new List<Tuple<string, Notification>>();
		static readonly List<string> toasts = new List<string>();
		static readonly List<string> output = new List<string>();
		static readonly List<string> crashes = new List<string>();
		static readonly Dictionary<string, object> systemServices = new Dictionary<string, object>();
		static TextWriter echo;

		#region Public API

		/// <summary>Every line the host prints (activity changes, toasts, notifications, crashes, command output).</summary>
		public static event Action<string> Printed;

		public static Activity CurrentActivity { get { lock (stack) return stack.LastOrDefault(); } }
		public static IList<string> Toasts { get { lock (output) return toasts.ToList(); } }
		public static IList<string> Notifications { get { lock (output) return notifications.Select(n => n.Item2.ToString()).ToList(); } }
		public static IList<string> Crashes { get { lock (output) return crashes.ToList(); } }
		public static IList<string> Output { get { lock (output) return output.ToList(); } }
		public static bool IsRunning { get { return main != null; } }

		/// <summary>Starts the app of the assembly with its data under dataDir; returns once its first screen is up.</summary>
		public static void Start(Assembly app, string dataFolder)
		{
			Start(app, dataFolder, null);
		}

		/// <summary>As Start(app, dataFolder); appFolder holds the app's Resources, Assets and Properties
		/// (found by looking upwards from the assembly and the current folder when null).</summary>
		public static void Start(Assembly app, string dataFolder, string appFolder)
		{
			if (main != null)
				throw new InvalidOperationException("The host already runs an app.");
			appAssembly = app;
			dataDir = Path.GetFullPath(dataFolder);
			Directory.CreateDirectory(dataDir);
			// The app keeps its own files under Environment.SpecialFolder.Personal (on Android its
			// files folder); here that is <data folder>/Documents, with HOME the data folder.
			System.Environment.SetEnvironmentVariable("HOME", Folder(""));
			Folder("Documents");
			appFolder = appFolder ?? FindAppFolder(app);
			var resDir = appFolder == null ? null : Path.Combine(appFolder, "Resources");
			LayoutInflater.AppAssembly = app;
			LayoutInflater.ResourcesDir = resDir;
			LayoutInflater.FragmentViewFactory = CreateLayoutFragment;
			ReadManifest(appFolder == null ? null : Path.Combine(appFolder, "Properties", "AndroidManifest.xml"));
			Resources = new Resources(app, resDir, appFolder == null ? null : Path.Combine(appFolder, "Assets"));
			ScanComponents(app);
			Android.Widget.Toast.Shown += OnToast;

			// The main thread outlives Stop: an app started again in this process may still hold
			// handlers on its looper (as statics), which go on working.
			if (mainThread == null) {
				using (var ready = new ManualResetEventSlim()) {
					mainThread = new Thread(() => {
						Looper.PrepareMainLooper();
						ready.Set();
						Looper.Loop();
					}) { Name = "main", IsBackground = true };
					mainThread.Start();
					ready.Wait();
				}
			}
			main = Looper.MainLooper;
			main.RunAndWait(Launch);
			WaitIdle();
		}

		/// <summary>Runs one console command and returns the text printed meanwhile.</summary>
		public static string Execute(string command)
		{
			int mark;
			lock (output)
				mark = output.Count;
			try {
				Run((command ?? "").Trim());
			} catch (Exception e) {
				Print("error: " + (e is AggregateException && e.InnerException != null ? e.InnerException.Message : e.Message));
			}
			lock (output)
				return string.Join(System.Environment.NewLine, output.Skip(mark));
		}

		/// <summary>The console: commands from standard input, output to standard output, until quit.</summary>
		public static void RunConsole()
		{
			RunConsole(Console.In, Console.Out);
		}

		public static void RunConsole(TextReader input, TextWriter writer)
		{
			lock (output) {
				foreach (var earlier in output)
					writer.WriteLine(earlier);
				echo = writer;
			}
			Print("commands: screen, tap ID, type ID TEXT, item ID N, press ID [N], touch ID X Y, touch ID N, back, menu [ID], dialog N, dialog item N, notification N [ACTION], start, broadcast, contact, pick PATH, wait MS, quit");
			string line;
			while (main != null && (line = input.ReadLine()) != null) {
				if (line.Trim().Length == 0)
					continue;
				Execute(line);
			}
			if (main != null)
				Stop();
			echo = null;
		}

		public static string Screen()
		{
			return Execute("screen");
		}

		/// <summary>Ends the app: every activity and service is destroyed (the main thread stays for a later Start).</summary>
		public static void Stop()
		{
			var m = main;
			if (m == null)
				return;
			try {
				m.RunAndWait(() => {
					foreach (var a in stack.ToArray().Reverse())
						Destroy(a);
					foreach (var rec in services.Values.ToList())
						Try(() => rec.Instance.OnDestroy());
					services.Clear();
				}, 10000);
			} catch (TimeoutException) {
			}
			AlarmManager.CancelAll();
			SyncScheduler.Clear();
			Android.Widget.Toast.Shown -= OnToast;
			main = null;
			lock (stack)
				stack.Clear();
			dialogs.Clear();
			receivers.Clear();
			components.Clear();
			systemServices.Clear();
			SharedPreferences.CloseAll();
			Application = null;
			Print("app stopped");
		}

		#endregion

		#region App and package

		internal static Application Application { get; private set; }
		internal static Resources Resources { get; private set; }
		internal static string PackageName { get; private set; } = "app";
		internal static string VersionName { get; private set; } = "1.0";
		internal static int VersionCode { get; private set; } = 1;
		internal static string ApplicationTheme { get; private set; }
		static string applicationLabel;

		/// <summary>A folder under the data folder, created when missing.</summary>
		internal static string Folder(string name)
		{
			var root = dataDir ?? Path.Combine(Path.GetTempPath(), "evmetia-host");
			var path = string.IsNullOrEmpty(name) ? root : Path.Combine(root, name);
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>The nearest folder (or child folder) above the assembly or the current folder with the
		/// app's Resources/values and Properties/AndroidManifest.xml; else one with Resources/values.</summary>
		static string FindAppFolder(Assembly app)
		{
			var starts = new List<string> { Directory.GetCurrentDirectory() };
			if (app != null && !string.IsNullOrEmpty(app.Location))
				starts.Insert(0, Path.GetDirectoryName(app.Location));
			foreach (var needManifest in new[] { true, false })
				foreach (var start in starts)
					for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
						foreach (var candidate in new[] { dir }.Concat(dir.GetDirectories()))
							if (Directory.Exists(Path.Combine(candidate.FullName, "Resources", "values"))
								&& (!needManifest || File.Exists(Path.Combine(candidate.FullName, "Properties", "AndroidManifest.xml"))))
								return candidate.FullName;
			return null;
		}

		static void ReadManifest(string path)
		{
			if (path == null || !File.Exists(path))
				return;
			XNamespace a = "http://schemas.android.com/apk/res/android";
			var root = XDocument.Load(path).Root;
			PackageName = (string)root.Attribute("package") ?? PackageName;
			VersionName = (string)root.Attribute(a + "versionName") ?? VersionName;
			int code;
			if (int.TryParse((string)root.Attribute(a + "versionCode"), out code))
				VersionCode = code;
			var application = root.Element("application");
			if (application != null) {
				applicationLabel = (string)application.Attribute(a + "label");
				ApplicationTheme = (string)application.Attribute(a + "theme");
			}
		}

		static void ScanComponents(Assembly app)
		{
			Type[] types;
			try {
				types = app.GetTypes();
			} catch (ReflectionTypeLoadException e) {
				types = e.Types.Where(t => t != null).ToArray();
			}
			foreach (var t in types) {
				if (t.IsAbstract || t.ContainsGenericParameters)
					continue;
				if (typeof(Activity).IsAssignableFrom(t) || typeof(Service).IsAssignableFrom(t) || typeof(BroadcastReceiver).IsAssignableFrom(t))
					components.Add(new Component {
						Type = t,
						Activity = t.GetCustomAttribute<ActivityAttribute>(false),
						Filters = t.GetCustomAttributes<IntentFilterAttribute>(false).ToArray(),
					});
			}
			var appType = types.FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>(false) != null);
			if (appType != null) {
				var attr = appType.GetCustomAttribute<ApplicationAttribute>(false);
				ApplicationTheme = attr.Theme ?? ApplicationTheme;
				applicationLabel = attr.Label ?? applicationLabel;
			}
			appTypeFound = appType;
		}

		static Type appTypeFound;

		/// <summary>Makes an object of the app: by its (IntPtr, JniHandleOwnership) constructor, as
		/// Xamarin does for the application, or else the parameterless one.</summary>
		static object Create(Type type)
		{
			var peer = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
			var plain = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try {
				if (plain != null)
					return plain.Invoke(null);
				if (peer != null)
					return peer.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer });
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			throw new MissingMethodException(type.FullName + " has no constructor the host can call");
		}

		static void Launch()
		{
			Application = appTypeFound != null ? (Application)Create(appTypeFound) : new Application();
			Print("application: " + Application.GetType().FullName);
			Application.OnCreate();
			var launcher = components.FirstOrDefault(c => c.Activity != null && c.Activity.MainLauncher);
			if (launcher == null) {
				Print("no MainLauncher activity");
				return;
			}
			var intent = new Intent(Application, launcher.Type).SetAction(Intent.ActionMain).AddCategory(Intent.CategoryLauncher);
			intent.AddFlags(ActivityFlags.NewTask);
			LaunchActivity(launcher, intent, -1, null, null);
		}

		internal static string Label(string label)
		{
			if (string.IsNullOrEmpty(label) || !label.StartsWith("@"))
				return label;
			var id = Resources.GetIdentifier(label.Substring(1), null, null);
			try {
				return id == 0 ? label : Resources.GetString(id);
			} catch (Resources.NotFoundException) {
				return label;
			}
		}

		#endregion

		#region Main thread

		static void Post(Action action)
		{
			var m = main;
			if (m == null)
				throw new InvalidOperationException("The host is not running.");
			new Handler(m).Post(action);
		}

		static void Try(Action action)
		{
			try {
				action();
			} catch (Exception e) {
				ReportCrash(e);
			}
		}

		/// <summary>How long a command waits for a main thread that does not answer.</summary>
		const int BusyTimeout = 30000;

		/// <summary>Waits until the main thread has nothing due (a little longer while work keeps coming).</summary>
		static void WaitIdle()
		{
			var m = main;
			if (m == null || m.IsCurrentThread)
				return;
			var until = DateTime.UtcNow.AddSeconds(5);
			do {
				m.RunAndWait(() => { }, BusyTimeout);
				Thread.Sleep(20);
			} while (m.HasDueMessages && DateTime.UtcNow < until);
		}

		/// <summary>An exception the app did not catch: printed, kept, and the app goes on.</summary>
		internal static void ReportCrash(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			lock (output)
				crashes.Add(e.ToString());
			var lines = e.ToString().Split('\n');
			Print("crash: " + string.Join("\n  ", lines.Take(8).Select(l => l.TrimEnd())));
		}

		internal static void Print(string line)
		{
			lock (output) {
				output.Add(line);
				if (echo != null)
					echo.WriteLine(line);
			}
			var p = Printed;
			if (p != null)
				p(line);
		}

		/// <summary>Something that happened, shown on the console.</summary>
		internal static void Event(string line)
		{
			Print(line);
		}

		internal static void Quit()
		{
			ThreadPool.QueueUserWorkItem(_ => Stop());
		}

		#endregion
	}
}
