// Starts EvmeTia on this machine: does the part of Android's host, handing the app's assembly and
// a data folder (one per instance, so that two users can run side by side) to the Android
// stand-in host (stubs/Android), then runs its console on standard input. A second argument names
// the app's folder (Resources, Assets, Properties) where it is not 002_ComEvmetiaIms.
using System;
using Android.Host;

namespace EvmeTia.Start
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string dataFolder = args.Length > 0 ? args[0] : "data";
			string appFolder = args.Length > 1 ? args[1] : null;
			AppHost.Start(typeof(Com.Evmetia.Ims.EvmeTiaApplication).Assembly, dataFolder, appFolder);
			AppHost.RunConsole();
			return 0;
		}
	}
}
