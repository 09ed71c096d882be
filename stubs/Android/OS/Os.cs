// Part of the stand-in of Mono.Android (host): the rest of Android.OS (Build, Environment, Process,
// binders, file descriptors, storage stats, vibrator). Storage lives under the host's data folder.
using System;
using System.IO;

namespace Android.OS
{
	public enum BuildVersionCodes
	{
		IceCreamSandwich = 14,
		JellyBean = 16,
		JellyBeanMr1 = 17,
		JellyBeanMr2 = 18,
		Kitkat = 19,
		Lollipop = 21,
	}

	public static class Build
	{
		public static string Model { get { return "EvmeTia host"; } }

		public static class VERSION
		{
			/// <summary>The host behaves as the newest platform the app was written for.</summary>
			public static BuildVersionCodes SdkInt { get { return BuildVersionCodes.Lollipop; } }
			public static string Release { get { return "5.0"; } }
		}
	}

	public static class Environment
	{
		public const string MediaMounted = "mounted";
		public const string MediaMountedReadOnly = "mounted_ro";

		/// <summary>The "sd card" is a folder under the host's data folder.</summary>
		public static Java.IO.File ExternalStorageDirectory {
			get { return new Java.IO.File(Host.AppHost.Folder("sdcard")); }
		}

		public static string ExternalStorageState { get { return MediaMounted; } }

		public static Java.IO.File GetExternalStoragePublicDirectory(string type)
		{
			return new Java.IO.File(Host.AppHost.Folder(Path.Combine("sdcard", type ?? "")));
		}
	}

	public enum ThreadPriority
	{
		Lowest = 19,
		Background = 10,
		LessFavorable = 1,
		Default = 0,
		MoreFavorable = -1,
		Foreground = -2,
		Display = -4,
		UrgentDisplay = -8,
	}

	public static class Process
	{
		public static int MyTid()
		{
			return System.Threading.Thread.CurrentThread.ManagedThreadId;
		}

		/// <summary>Thread priorities are left to the .NET scheduler.</summary>
		public static void SetThreadPriority(int tid, ThreadPriority priority)
		{
		}

		public static void SetThreadPriority(ThreadPriority priority)
		{
		}

	}

	public interface IBinder : Android.Runtime.IJavaObject, IDisposable
	{
	}

	public class Binder : Java.Lang.Object, IBinder
	{
	}

	public class RemoteException : Java.Lang.Exception
	{
		public RemoteException()
		{
		}

		public RemoteException(string message) : base(message)
		{
		}
	}

	public class ParcelFileDescriptor : Java.Lang.Object
	{
		internal ParcelFileDescriptor(string path, string mode)
		{
			Path = path;
			Mode = mode;
		}

		internal string Path { get; private set; }
		internal string Mode { get; private set; }

		public Java.IO.FileDescriptor FileDescriptor {
			get { return new Java.IO.FileDescriptor(Path); }
		}

		public void Close()
		{
		}
	}

	public class StatFs : Java.Lang.Object
	{
		const int Block = 4096;
		long available;

		public StatFs(string path)
		{
			Restat(path);
		}

		public void Restat(string path)
		{
			var dir = Directory.Exists(path) ? path : Path.GetTempPath();
			available = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(dir))).AvailableFreeSpace;
		}

		public int BlockSize { get { return Block; } }
		public int AvailableBlocks { get { return (int)Math.Min(int.MaxValue, available / Block); } }
	}

	/// <summary>No motor here: vibrating does nothing.</summary>
	public class Vibrator : Java.Lang.Object
	{

		public void Vibrate(long milliseconds)
		{
		}

		public void Vibrate(long[] pattern, int repeat)
		{
		}

		public void Cancel()
		{
		}
	}
}
