// Part of the stand-in of Mono.Android (host): starting and finishing activities on the back
// stack (one task), their lifecycle, launch modes, results, and layout <fragment> elements.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.Host
{
	public static partial class AppHost
	{
		/// <summary>
		/// Runs one task's back stack of activities on the main thread. StartActivity resolves an
		/// intent and posts LaunchActivity, which applies the launch mode and flags, pauses the old
		/// top and creates the new activity. ResumeTop then starts it, runs its queued results and
		/// resumes it; the old top is stopped only after that. FinishActivity and Destroy take
		/// activities off the stack and queue each one's result on its caller, which gets it when
		/// it is next resumed. Layout &lt;fragment&gt; tags become fragment views through the
		/// activity's fragment store.
		/// </summary>
		static Component ResolveActivity(Intent intent)
		{
			if (intent.Component != null)
				return components.FirstOrDefault(c => c.Type == intent.Component && typeof(Activity).IsAssignableFrom(c.Type));
			if (intent.Action == null)
				return null;
			// Implicit intents are matched here on action and exact MIME type only. Android also
			// checks categories (startActivity needs the DEFAULT category) and the data's scheme
			// and path.
			return components.FirstOrDefault(c => typeof(Activity).IsAssignableFrom(c.Type) && c.Filters.Any(f => f.Actions != null && f.Actions.Contains(intent.Action) && f.DataMimeType == intent.Type));
		}

		/// <summary>
		/// Resolves the intent at once (ActivityNotFoundException when nothing here handles it, as on a
		/// phone without such an app) and starts the activity on the main thread.
		/// </summary>
		internal static void StartActivity(Context from, Intent intent, int requestCode, Activity caller, object resultFragment = null)
		{
			if (intent == null)
				throw new Java.Lang.NullPointerException("intent");
			var target = ResolveActivity(intent);
			if (target == null && IsSystemAction(intent)) {
				// A phone's own apps (browser, mail, gallery, camera, settings) take these; here they
				// do nothing and a caller waiting for a result gets "canceled", but for a picker's
				// answer, which the console's `pick` (a file) or `back` (canceled) gives.
				Print("outside activity: " + intent);
				if (requestCode >= 0 && caller != null)
					Post(() => {
						Action<Result, Intent> answer = (code, data) => {
							caller.PendingResults.Add(() => caller.PerformActivityResult(requestCode, code, data, resultFragment));
							if (caller == CurrentActivity && caller.State == Activity.Stage.Resumed) {
								Try(() => Pause(caller));
								ResumeTop();
							}
						};
						pendingPick = null;
						if (intent.Action == Intent.ActionGetContent || intent.Action == Intent.ActionPick)
							pendingPick = answer;
						else
							answer(Result.Canceled, null);
					});
				return;
			}
			if (target == null) {
				Print("no activity for " + intent);
				throw new ActivityNotFoundException("No Activity found to handle " + intent);
			}
			var copy = new Intent(intent);
			Post(() => LaunchActivity(target, copy, requestCode, requestCode >= 0 ? caller : null, resultFragment));
		}

		/// <summary>The answer to the picker the app waits on, if any (a result code and its data).</summary>
		static Action<Result, Intent> pendingPick;

		static bool IsSystemAction(Intent intent)
		{
			if (intent.Component != null || intent.Action == null)
				return false;
			return intent.Action == Intent.ActionView || intent.Action == Intent.ActionSend || intent.Action == Intent.ActionSendto
				|| intent.Action == Intent.ActionGetContent || intent.Action == Intent.ActionPick || intent.Action == "android.intent.action.CHOOSER"
				|| intent.Action == Android.Provider.MediaStore.ActionImageCapture || intent.Action.StartsWith("android.settings.", StringComparison.Ordinal);
		}

		static void LaunchActivity(Component target, Intent intent, int requestCode, Activity caller, object resultFragment)
		{
			var mode = target.Activity != null ? target.Activity.LaunchMode : LaunchMode.Multiple;
			var flags = intent.Flags;
			Activity top;
			lock (stack)
				top = stack.LastOrDefault();

			Activity existing;
			lock (stack)
				existing = stack.LastOrDefault(a => a.GetType() == target.Type && !a.IsFinishing);
			// SingleTask and SingleInstance only clear down to the existing instance in the one
			// task kept here. On Android a singleInstance activity sits alone in a task of its
			// own.
			bool clearTop = (flags & ActivityFlags.ClearTop) != 0 || mode == LaunchMode.SingleTask || mode == LaunchMode.SingleInstance;
			bool singleTop = (flags & ActivityFlags.SingleTop) != 0 || mode != LaunchMode.Multiple;

			var cleared = new List<Activity>();
			if (existing != null && clearTop) {
				if (singleTop && existing == top) {
					NewIntent(existing, intent);
					return;
				}
				// The cleared activities leave the stack (their results delivered) at once; they are
				// stopped and destroyed after the activity in front is started, as on Android.
				Try(() => { if (top.State == Activity.Stage.Resumed) Pause(top); });
				lock (stack) {
					cleared = stack.Skip(stack.IndexOf(existing) + (singleTop ? 1 : 0)).Reverse().ToList();
					stack.RemoveAll(cleared.Contains);
				}
				cleared.ForEach(DeliverResult);
				if (singleTop) {
					Try(() => existing.PerformNewIntent(intent));
					ResumeTop();
					cleared.ForEach(Destroy);
					return;
				}
				lock (stack)
					top = stack.LastOrDefault();
			} else if (existing != null && existing == top && singleTop) {
				NewIntent(existing, intent);
				return;
			}

			Activity activity;
			try {
				activity = (Activity)Create(target.Type);
			} catch (Exception e) {
				ReportCrash(e);
				return;
			}
			activity.Intent = intent;
			activity.Attach(Application);
			if (target.Activity != null) {
				activity.ThemeName = target.Activity.Theme;
				activity.Title = Label(target.Activity.Label);
			}
			if (activity.Title == null)
				activity.Title = Label(applicationLabel);
			activity.Caller = caller;
			activity.RequestCode = requestCode;
			activity.ResultFragment = resultFragment;

			if (top != null && top.State == Activity.Stage.Resumed)
				Try(() => Pause(top));
			lock (stack)
				stack.Add(activity);
			Try(() => {
				// Create always gets a null saved state here. Android passes the bundle from
				// onSaveInstanceState when it recreates an activity.
				activity.PerformCreate(null);
				Application.Each(c => c.OnActivityCreated(activity, null));
				activity.State = Activity.Stage.Created;
			});
			if (activity.IsFinishing) {
				cleared.ForEach(Destroy);
				Print("activity " + activity.GetType().Name + " finished in OnCreate");
				return;
			}
			ResumeTop();
			cleared.ForEach(Destroy);
			if (top != null && top != activity && top.State == Activity.Stage.Paused && !top.IsFinishing)
				Try(() => StopActivity(top));
		}

		static void NewIntent(Activity activity, Intent intent)
		{
			Try(() => {
				Pause(activity);
				activity.PerformNewIntent(intent);
			});
			ResumeTop();
		}

		static void Pause(Activity a)
		{
			a.OnWindowFocusChanged(false);
			a.PerformPause();
			a.State = Activity.Stage.Paused;
			Application.Each(c => c.OnActivityPaused(a));
		}

		static void StopActivity(Activity a)
		{
			if (a.State == Activity.Stage.Resumed)
				Pause(a);
			if (a.State != Activity.Stage.Paused && a.State != Activity.Stage.Created)
				return;
			var saved = new Bundle();
			a.PerformSaveInstanceState(saved);
			Application.Each(c => c.OnActivitySaveInstanceState(a, saved));
			a.PerformStop();
			a.State = Activity.Stage.Stopped;
			Application.Each(c => c.OnActivityStopped(a));
		}

		/// <summary>Brings the top activity to the front: started (again), pending results, resumed.</summary>
		static void ResumeTop()
		{
			Activity top;
			lock (stack)
				top = stack.LastOrDefault();
			if (top == null || top.State == Activity.Stage.Resumed)
				return;
			Try(() => {
				if (top.State == Activity.Stage.Created || top.State == Activity.Stage.Stopped) {
					top.PerformStart(top.State == Activity.Stage.Stopped);
					top.State = Activity.Stage.Started;
					Application.Each(c => c.OnActivityStarted(top));
				}
				foreach (var result in top.PendingResults.ToList()) {
					top.PendingResults.Remove(result);
					result();
				}
				top.PerformResume();
				top.State = Activity.Stage.Resumed;
				Application.Each(c => c.OnActivityResumed(top));
				top.OnWindowFocusChanged(true);
			});
			Print("activity: " + Describe(top));
		}

		static string Describe(Activity a)
		{
			return a.GetType().Name + (string.IsNullOrEmpty(a.Title) ? "" : " \"" + a.Title + "\"");
		}

		static void Destroy(Activity a)
		{
			a.MarkFinishing();
			Try(() => {
				if (a.State == Activity.Stage.Resumed || a.State == Activity.Stage.Started || a.State == Activity.Stage.Paused)
					StopActivity(a);
				if (a.State != Activity.Stage.Destroyed) {
					a.PerformDestroy();
					a.State = Activity.Stage.Destroyed;
					Application.Each(c => c.OnActivityDestroyed(a));
				}
			});
			lock (stack)
				stack.Remove(a);
			foreach (var d in dialogs.Where(d => OwnerOf(d.Context) == a).ToList())
				dialogs.Remove(d);
			DeliverResult(a);
		}

		static void DeliverResult(Activity finished)
		{
			var caller = finished.Caller;
			if (caller == null || finished.RequestCode < 0 || caller.IsDestroyed)
				return;
			var rc = finished.RequestCode;
			var code = finished.ResultCode;
			var data = finished.ResultData;
			var fragment = finished.ResultFragment;
			finished.Caller = null;
			caller.PendingResults.Add(() => caller.PerformActivityResult(rc, code, data, fragment));
		}

		internal static void FinishActivity(Activity activity)
		{
			Post(() => {
				bool wasTop;
				lock (stack) {
					if (!stack.Contains(activity))
						return;
					wasTop = stack.LastOrDefault() == activity;
				}
				if (wasTop && activity.State == Activity.Stage.Resumed)
					Try(() => Pause(activity));
				lock (stack)
					stack.Remove(activity);
				if (wasTop)
					DeliverResult(activity);
				bool any;
				lock (stack)
					any = stack.Count > 0;
				if (wasTop && any)
					ResumeTop();
				Destroy(activity);
				if (!any)
					Print("activity: (none)");
			});
		}

		internal static void FinishAll()
		{
			Post(() => {
				foreach (var a in stack.ToArray().Reverse())
					Destroy(a);
				Print("activity: (none)");
			});
		}

		/// <summary>A &lt;fragment class="..."&gt; of a layout becomes that fragment's view.</summary>
		static View CreateLayoutFragment(Context context, string className, int id, string tag, ViewGroup parent)
		{
			var activity = context as Activity;
			var type = FindType(className);
			if (activity == null || type == null)
				throw new InflateException("Cannot create fragment " + className);
			var fragment = (IFragment)Create(type);
			var store = typeof(Android.Support.V4.App.Fragment).IsAssignableFrom(type) ? activity.SupportStore : activity.Fragments;
			if (store == null)
				throw new InflateException("Support fragment " + className + " needs a FragmentActivity");
			return store.AddFromLayout(fragment, id, tag, parent);
		}

		static Type FindType(string className)
		{
			if (className == null)
				return null;
			var t = appAssembly.GetType(className);
			if (t != null)
				return t;
			var plain = className.Replace("_", "");
			return appAssembly.GetTypes().FirstOrDefault(x => string.Equals(x.FullName, className, StringComparison.OrdinalIgnoreCase))
				?? appAssembly.GetTypes().FirstOrDefault(x => string.Equals(x.Name, className.Substring(className.LastIndexOf('.') + 1), StringComparison.OrdinalIgnoreCase)
				&& (typeof(Android.App.Fragment).IsAssignableFrom(x) || typeof(Android.Support.V4.App.Fragment).IsAssignableFrom(x)));
		}
	}
}
