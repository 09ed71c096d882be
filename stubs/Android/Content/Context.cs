// Part of the stand-in of Mono.Android (host): Android.Content.Context and ContextWrapper. Every
// context of the app (application, activities, services) reaches the one running host: its data
// folder, resources, preferences, system services and component starts.
using System;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Host;

namespace Android.Content
{
	public enum FileCreationMode
	{
		Private = 0,
		WorldReadable = 1,
		WorldWriteable = 2,
		Append = 32768,
		MultiProcess = 4,
	}

	[Flags]
	public enum Bind
	{
		None = 0,
		AutoCreate = 1,
		DebugUnbind = 2,
		NotForeground = 4,
	}

	public interface IServiceConnection : IJavaObject, IDisposable
	{
		void OnServiceConnected(ComponentName name, IBinder service);
		void OnServiceDisconnected(ComponentName name);
	}

	public class ComponentName : Java.Lang.Object
	{
		public ComponentName(Context context, Type type)
		{
			Type = type;
			PackageName = context == null ? AppHost.PackageName : context.PackageName;
		}

		public ComponentName(string packageName, string className)
		{
			PackageName = packageName;
			ClassName = className;
		}

		internal Type Type { get; private set; }
		public string PackageName { get; private set; }
		string className;
		public string ClassName { get { return className ?? (Type == null ? null : Type.FullName); } private set { className = value; } }
	}

	public abstract class Context : Java.Lang.Object
	{
		public const string AccountService = "account";
		public const string AlarmService = "alarm";
		public const string AudioService = "audio";
		public const string ConnectivityService = "connectivity";
		public const string InputMethodService = "input_method";
		public const string LayoutInflaterService = "layout_inflater";
		public const string NotificationService = "notification";
		public const string TelephonyService = "phone";
		public const string VibratorService = "vibrator";
		public const string WindowService = "window";

		protected Context()
		{
		}

		protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public virtual Context ApplicationContext { get { return AppHost.Application; } }

		public virtual Resources Resources { get { return AppHost.Resources; } }

		public virtual AssetManager Assets { get { return Resources.Assets; } }

		/// <summary>
		/// Each read makes a new theme here, unlike Android, which returns the context's one theme.
		/// </summary>
		public virtual Resources.Theme Theme { get { return Resources.NewTheme(); } }

		public virtual string PackageName { get { return AppHost.PackageName; } }

		public virtual PackageManager PackageManager { get { return PackageManager.Instance; } }

		public virtual ContentResolver ContentResolver { get { return ContentResolver.Instance; } }

		public virtual Looper MainLooper { get { return Looper.MainLooper; } }

		public string GetString(int resId)
		{
			return Resources.GetString(resId);
		}

		public string GetString(int resId, params Java.Lang.Object[] formatArgs)
		{
			return Resources.GetString(resId, formatArgs);
		}

		public Java.Lang.ICharSequence GetText(int resId)
		{
			return Resources.GetText(resId);
		}

		public TypedArray ObtainStyledAttributes(int[] attrs)
		{
			return Theme.ObtainStyledAttributes(attrs);
		}

		public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs)
		{
			return Theme.ObtainStyledAttributes(set, attrs, 0, 0);
		}

		public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes)
		{
			return Theme.ObtainStyledAttributes(set, attrs, defStyleAttr, defStyleRes);
		}

		public virtual Java.Lang.Object GetSystemService(string name)
		{
			return AppHost.GetSystemService(this, name);
		}

		public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			// The mode is ignored here, unlike Android.
			return SharedPreferences.Get(name);
		}

		#region Files

		public virtual Java.IO.File FilesDir { get { return new Java.IO.File(AppHost.Folder("files")); } }

		public virtual Java.IO.File CacheDir { get { return new Java.IO.File(AppHost.Folder("cache")); } }

		public virtual Java.IO.File GetExternalFilesDir(string type)
		{
			return new Java.IO.File(AppHost.Folder(Path.Combine("sdcard", "Android", "data", AppHost.PackageName, "files", type ?? "")));
		}

		#endregion

		#region Components

		public virtual void StartActivity(Intent intent)
		{
			AppHost.StartActivity(this, intent, -1, null);
		}

		public virtual void StartActivity(Intent intent, Bundle options)
		{
			// The options are dropped here.
			StartActivity(intent);
		}

		public void StartActivity(Type type)
		{
			StartActivity(new Intent(this, type));
		}

		public virtual ComponentName StartService(Intent service)
		{
			return AppHost.StartService(this, service);
		}

		public virtual bool StopService(Intent service)
		{
			return AppHost.StopService(service);
		}

		public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags)
		{
			return AppHost.BindService(this, service, conn, flags);
		}

		public virtual void UnbindService(IServiceConnection conn)
		{
			AppHost.UnbindService(conn);
		}

		public virtual void SendBroadcast(Intent intent)
		{
			AppHost.SendBroadcast(this, intent, false);
		}

		public virtual void SendBroadcast(Intent intent, string receiverPermission)
		{
			// receiverPermission is ignored here, unlike Android, where only receivers holding
			// that permission get the broadcast.
			SendBroadcast(intent);
		}

		public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
		{
			return AppHost.RegisterReceiver(this, receiver, filter);
		}

		public virtual void UnregisterReceiver(BroadcastReceiver receiver)
		{
			AppHost.UnregisterReceiver(receiver);
		}

		#endregion
	}

	public class ContextWrapper : Context
	{
		Context baseContext;

		public ContextWrapper(Context context)
		{
			baseContext = context;
		}

		protected ContextWrapper()
		{
		}

		protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public Context BaseContext { get { return baseContext; } }

		protected virtual void AttachBaseContext(Context @base)
		{
			baseContext = @base;
		}

		internal void Attach(Context @base)
		{
			AttachBaseContext(@base);
		}
	}
}
