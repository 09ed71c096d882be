// Part of the stand-in of Mono.Android (host): Android.Content.PM. The package is the app as the
// host runs it: name and versions from the app's Properties/AndroidManifest.xml; no camera.
using System;

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges
	{
		Mcc = 1,
		Mnc = 2,
		Locale = 4,
		Touchscreen = 8,
		Keyboard = 16,
		KeyboardHidden = 32,
		Navigation = 64,
		Orientation = 128,
		ScreenLayout = 256,
		UiMode = 512,
		ScreenSize = 1024,
		SmallestScreenSize = 2048,
		FontScale = 1073741824,
	}

	public enum LaunchMode
	{
		Multiple = 0,
		SingleTop = 1,
		SingleTask = 2,
		SingleInstance = 3,
	}

	public enum ScreenOrientation
	{
		Unspecified = -1,
		Landscape = 0,
		Portrait = 1,
		User = 2,
		Behind = 3,
		Sensor = 4,
		Nosensor = 5,
	}

	[Flags]
	public enum PackageInfoFlags
	{
		Activities = 1,
		MetaData = 128,
	}

	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName { get; set; }
		public string VersionName { get; set; }
		public int VersionCode { get; set; }
	}

	public class PackageManager : Java.Lang.Object
	{
		public const string FeatureCamera = "android.hardware.camera";
		public const string FeatureCameraFront = "android.hardware.camera.front";

		internal static readonly PackageManager Instance = new PackageManager();

		PackageManager()
		{
		}

		/// <summary>The host machine has none of the phone's hardware features.</summary>
		public bool HasSystemFeature(string name)
		{
			return false;
		}

		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			if (packageName != Host.AppHost.PackageName)
				throw new NameNotFoundException(packageName);
			return new PackageInfo { PackageName = packageName, VersionName = Host.AppHost.VersionName, VersionCode = Host.AppHost.VersionCode };
		}

		public class NameNotFoundException : Java.Lang.Exception
		{
			public NameNotFoundException(string name) : base(name)
			{
			}
		}
	}
}
