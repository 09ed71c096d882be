// Part of the stand-in of Mono.Android (host): Android.Content.Intent and IntentFilter. The host
// resolves an intent to one of the app's classes by its component type or by action ([IntentFilter]).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;

namespace Android.Content
{
	[Flags]
	public enum ActivityFlags
	{
		NoHistory = 0x40000000,
		SingleTop = 0x20000000,
		NewTask = 0x10000000,
		MultipleTask = 0x08000000,
		ClearTop = 0x04000000,
		ForwardResult = 0x02000000,
		ExcludeFromRecents = 0x00800000,
		BroughtToFront = 0x00400000,
		ResetTaskIfNeeded = 0x00200000,
		NoAnimation = 0x00010000,
		ClearTask = 0x00008000,
		ReorderToFront = 0x00020000,
		GrantReadUriPermission = 0x00000001,
	}

	public class Intent : Java.Lang.Object, IParcelable
	{
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionSendto = "android.intent.action.SENDTO";
		public const string ActionGetContent = "android.intent.action.GET_CONTENT";
		public const string ActionPick = "android.intent.action.PICK";
		public const string CategoryLauncher = "android.intent.category.LAUNCHER";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		Bundle extras;
		readonly List<string> categories = new List<string>();

		public Intent()
		{
		}

		public Intent(string action)
		{
			Action = action;
		}

		public Intent(string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		/// <summary>
		/// The packageContext argument is ignored and only the class is kept, whereas Android also
		/// records the package name taken from the context.
		/// </summary>
		public Intent(Context packageContext, Type type)
		{
			Component = type;
		}

		public Intent(string action, Android.Net.Uri uri, Context packageContext, Type type)
		{
			Action = action;
			Data = uri;
			Component = type;
		}

		public Intent(Intent o)
		{
			Action = o.Action;
			Data = o.Data;
			Type = o.Type;
			Component = o.Component;
			Flags = o.Flags;
			categories.AddRange(o.categories);
			if (o.extras != null)
				extras = new Bundle(o.extras);
		}

		/// <summary>The class the intent names explicitly, if any.</summary>
		public Type Component { get; set; }

		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string Type { get; set; }
		public ActivityFlags Flags { get; set; }
		public ICollection<string> Categories { get { return categories.Count == 0 ? null : categories.ToList(); } }

		/// <summary>A copy of the extras, or null when there are none (as on Android).</summary>
		public Bundle Extras { get { return extras == null ? null : new Bundle(extras); } }

		public Intent SetAction(string action) { Action = action; return this; }
		public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
		public Intent SetType(string type) { Type = type; Data = null; return this; }
		public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
		public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
		public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
		public Intent AddCategory(string category) { if (!categories.Contains(category)) categories.Add(category); return this; }
		public Intent SetClass(Context packageContext, Type type) { Component = type; return this; }

		Bundle E { get { return extras ?? (extras = new Bundle()); } }

		public Intent PutExtra(string name, string value) { E.Put(name, value); return this; }
		public Intent PutExtra(string name, string[] value) { E.Put(name, value); return this; }
		public Intent PutExtra(string name, bool value) { E.Put(name, value); return this; }
		public Intent PutExtra(string name, int value) { E.Put(name, value); return this; }
		public Intent PutExtra(string name, int[] value) { E.Put(name, value); return this; }
		public Intent PutExtra(string name, long value) { E.Put(name, value); return this; }
		public Intent PutExtra(string name, float value) { E.Put(name, value); return this; }
		public Intent PutExtra(string name, double value) { E.Put(name, value); return this; }
		public Intent PutExtra(string name, byte[] value) { E.Put(name, value); return this; }
		public Intent PutExtra(string name, Bundle value) { E.Put(name, value); return this; }
		public Intent PutExtra(string name, IParcelable value) { E.Put(name, value); return this; }
		public Intent PutExtra(string name, IParcelable[] value) { E.Put(name, value); return this; }

		public void RemoveExtra(string name) { if (extras != null) extras.Remove(name); }
		public bool HasExtra(string name) { return extras != null && extras.ContainsKey(name); }

		public string GetStringExtra(string name) { return extras == null ? null : extras.GetString(name); }
		public bool GetBooleanExtra(string name, bool defaultValue) { return extras == null ? defaultValue : extras.GetBoolean(name, defaultValue); }
		public int GetIntExtra(string name, int defaultValue) { return extras == null ? defaultValue : extras.GetInt(name, defaultValue); }
		public Java.Lang.Object GetParcelableExtra(string name) { return extras == null ? null : extras.GetParcelable(name); }

		/// <summary>
		/// The title extra is added even when the title is null, whereas Android adds EXTRA_TITLE
		/// only for a non-null title.
		/// </summary>
		public static Intent CreateChooser(Intent target, string title)
		{
			return new Intent("android.intent.action.CHOOSER").PutExtra("android.intent.extra.INTENT", target).PutExtra(ExtraTitle, title);
		}

		/// <summary>
		/// The component is shown by class name only, and flags and categories are left out, though
		/// Android's Intent.toString also prints them.
		/// </summary>
		public override string ToString()
		{
			var parts = new List<string>();
			if (Action != null) parts.Add("act=" + Action);
			if (Data != null) parts.Add("dat=" + Data);
			if (Type != null) parts.Add("typ=" + Type);
			if (Component != null) parts.Add("cmp=" + Component.Name);
			if (extras != null) parts.Add("(has extras)");
			return "Intent { " + string.Join(" ", parts) + " }";
		}
	}

	public class IntentFilter : Java.Lang.Object
	{

		readonly List<string> actions = new List<string>();
		readonly List<string> categories = new List<string>();

		public IntentFilter()
		{
		}

		public IntentFilter(string action)
		{
			AddAction(action);
		}

		public int Priority { get; set; }

		public void AddAction(string action) { if (action != null && !actions.Contains(action)) actions.Add(action); }
		/// <summary>
		/// A category that is already present is added again, whereas Android's
		/// IntentFilter.addCategory skips duplicates.
		/// </summary>
		public void AddCategory(string category) { categories.Add(category); }
		public bool HasAction(string action) { return actions.Contains(action); }

		/// <summary>
		/// Only the action is compared, whereas Android's IntentFilter.match also checks
		/// categories, data and type.
		/// </summary>
		internal bool Matches(Intent intent)
		{
			return intent.Action != null && actions.Contains(intent.Action);
		}
	}
}
