// Part of the stand-in of Mono.Android (views): Android.Views.InputMethods, the soft keyboard's
// manager. There is no keyboard on the console; it only remembers whether it was asked to show.
using System;
using Android.OS;

namespace Android.Views.InputMethods
{
	[Flags]
	public enum HideSoftInputFlags
	{
		None = 0,
		ImplicitOnly = 1,
		NotAlways = 2
	}

	[Flags]
	public enum ShowSoftInputFlags
	{
		None = 0,
		Implicit = 1,
		Forced = 2
	}

	/// <summary>The host hands one out for Context.InputMethodService.</summary>
	public class InputMethodManager : Java.Lang.Object
	{
		public bool IsSoftInputShown { get; private set; }

		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
		{
			bool was = IsSoftInputShown;
			IsSoftInputShown = false;
			return was;
		}

		public void ToggleSoftInputFromWindow(IBinder windowToken, ShowSoftInputFlags showFlags, HideSoftInputFlags hideFlags)
		{
			IsSoftInputShown = !IsSoftInputShown;
		}
	}
}
