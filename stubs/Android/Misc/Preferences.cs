// Part of the stand-in of Mono.Android (host): Android.Preferences (the listener interfaces the
// app implements, and the default shared preferences).
using System;
using Android.Content;
using Android.Runtime;

namespace Android.Preferences
{
	public class Preference : Java.Lang.Object
	{
		public interface IOnPreferenceClickListener : IJavaObject, IDisposable
		{
			bool OnPreferenceClick(Preference preference);
		}

		public interface IOnPreferenceChangeListener : IJavaObject, IDisposable
		{
			bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue);
		}

		public Preference(Context context)
		{
			Context = context;
		}

		public Context Context { get; private set; }
		public string Key { get; set; }
	}

	public static class PreferenceManager
	{
	}
}
