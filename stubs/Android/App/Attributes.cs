// Part of the stand-in of Mono.Android (host): the component attributes that make up the app's
// manifest. The host reads them from the app assembly to find its application, launcher activity,
// services and receivers, and to resolve intents by action.
using System;
using Android.Content.PM;
using Android.Views;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
	public sealed class ApplicationAttribute : Attribute
	{
		public string Name { get; set; }
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
	}

	/// <summary>
	/// This stub declares only these properties, while Mono.Android's ActivityAttribute also has
	/// others, such as NoHistory, Process and Permission.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Name { get; set; }
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public bool Exported { get; set; }
		public LaunchMode LaunchMode { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
		public SoftInput WindowSoftInputMode { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ServiceAttribute : Attribute
	{
		public string Name { get; set; }
		public string Label { get; set; }
		public bool Enabled { get; set; }
		public bool Exported { get; set; }
		public string Permission { get; set; }
		public string Process { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions)
		{
			Actions = actions;
		}

		public string[] Actions { get; private set; }
		public string[] Categories { get; set; }
		public string DataMimeType { get; set; }
		public string Label { get; set; }
		public string Icon { get; set; }
		public int Priority { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
	public sealed class MetaDataAttribute : Attribute
	{
		public MetaDataAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
		public string Value { get; set; }
		public string Resource { get; set; }
	}
}

namespace Android.Content
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
		public string Name { get; set; }
		public string Label { get; set; }
		public bool Enabled { get; set; }
		public bool Exported { get; set; }
		public string Permission { get; set; }
		public string Process { get; set; }
	}
}
