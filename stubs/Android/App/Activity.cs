// Part of the stand-in of Mono.Android (host): Android.App.Activity and Application. The host
// (Host/AppHost.cs) creates them, runs their lifecycle on the main thread and keeps the back stack;
// the activity's window and views come from the views part (Android.Views.Window, LayoutInflater).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Host;

namespace Android.Views
{
	public class ContextThemeWrapper : ContextWrapper
	{
		Resources.Theme theme;

		public ContextThemeWrapper()
		{
		}

		/// <summary>
		/// themeResId is ignored in this stub, unlike Android, which applies that theme to the
		/// wrapper; here Theme falls back to ThemeName or the application theme.
		/// </summary>
		public ContextThemeWrapper(Context context, int themeResId) : base(context)
		{
		}

		protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		internal string ThemeName { get; set; }

		public override Resources.Theme Theme { get { return theme ?? (theme = Resources.NewTheme(ThemeName ?? AppHost.ApplicationTheme)); } }
	}
}

namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		Ok = -1,
		FirstUser = 1,
	}

	public class Application : ContextWrapper
	{
		public interface IActivityLifecycleCallbacks : IJavaObject, IDisposable
		{
			void OnActivityCreated(Activity activity, Bundle savedInstanceState);
			void OnActivityDestroyed(Activity activity);
			void OnActivityPaused(Activity activity);
			void OnActivityResumed(Activity activity);
			void OnActivitySaveInstanceState(Activity activity, Bundle outState);
			void OnActivityStarted(Activity activity);
			void OnActivityStopped(Activity activity);
		}

		internal readonly List<IActivityLifecycleCallbacks> LifecycleCallbacks = new List<IActivityLifecycleCallbacks>();

		public Application()
		{
		}

		protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override Context ApplicationContext { get { return this; } }

		public virtual void OnCreate()
		{
		}

		public virtual void OnConfigurationChanged(Configuration newConfig)
		{
		}

		public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
		{
			lock (LifecycleCallbacks)
				LifecycleCallbacks.Add(callback);
		}

		internal void Each(Action<IActivityLifecycleCallbacks> call)
		{
			IActivityLifecycleCallbacks[] copy;
			lock (LifecycleCallbacks)
				copy = LifecycleCallbacks.ToArray();
			foreach (var c in copy)
				call(c);
		}
	}

	public class Activity : ContextThemeWrapper
	{
		internal enum Stage { None, Created, Started, Resumed, Paused, Stopped, Destroyed }

		Window window;
		Intent intent;
		string title;
		bool finishing;
		internal Stage State;
		internal Activity Caller;
		internal int RequestCode = -1;
		internal Result ResultCode = Result.Canceled;
		internal Intent ResultData;
		internal readonly FragmentStore Fragments;
		internal IMenu OptionsMenu;
		internal FragmentStore SupportStore;
		internal object ResultFragment;
		internal readonly List<Action> PendingResults = new List<Action>();

		void EachStore(Action<FragmentStore> call)
		{
			call(Fragments);
			if (SupportStore != null)
				call(SupportStore);
		}

		public Activity()
		{
			Fragments = new FragmentStore(this, false);
		}

		protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			Fragments = new FragmentStore(this, false);
		}

		#region Properties

		public Intent Intent { get { return intent; } set { intent = value; } }

		public Application Application { get { return AppHost.Application; } }

		public Window Window { get { return window ?? (window = new Window(this)); } }

		public IWindowManager WindowManager { get { return new WindowManager(); } }

		public LayoutInflater LayoutInflater { get { return LayoutInflater.From(this); } }

		public virtual MenuInflater MenuInflater { get { return new MenuInflater(this); } }

		public FragmentManager FragmentManager { get { return new FragmentManager(Fragments); } }

		public string Title {
			get { return title; }
			// Setting the title here only stores it, unlike Android, where setting an activity's
			// title also updates the title shown by its window.
			set { title = value; }
		}

		public void SetTitle(int titleId)
		{
			Title = GetString(titleId);
		}

		public bool IsFinishing { get { return finishing; } }

		public bool IsDestroyed { get { return State == Stage.Destroyed; } }

		#endregion

		#region Lifecycle (overridden by the app, called by the host)

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnResume()
		{
		}

		protected virtual void OnPause()
		{
		}

		protected virtual void OnStop()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		protected virtual void OnNewIntent(Intent intent)
		{
		}

		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
		}

		protected virtual void OnSaveInstanceState(Bundle outState)
		{
		}

		public virtual void OnWindowFocusChanged(bool hasFocus)
		{
		}

		public virtual void OnConfigurationChanged(Configuration newConfig)
		{
		}

		public virtual void OnBackPressed()
		{
			if (Fragments.PopBackStack())
				return;
			Finish();
		}

		#endregion

		#region Menus

		public virtual bool OnCreateOptionsMenu(IMenu menu)
		{
			return true;
		}

		public virtual bool OnPrepareOptionsMenu(IMenu menu)
		{
			return true;
		}

		public virtual bool OnOptionsItemSelected(IMenuItem item)
		{
			return false;
		}

		public virtual void InvalidateOptionsMenu()
		{
			OptionsMenu = null;
		}

		public virtual void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
		{
		}

		public virtual bool OnContextItemSelected(IMenuItem item)
		{
			return false;
		}

		public virtual void RegisterForContextMenu(View view)
		{
			// menuInfo is always null in this stub, unlike Android, which passes the view's
			// context menu info, such as the item position for an adapter view.
			view.ContextMenuListener = (menu, v) => OnCreateContextMenu(menu, v, null);
		}

		/// <summary>A context menu item chosen: the activity, then its fragments, until one takes it.</summary>
		internal bool SelectContextItem(IMenuItem item)
		{
			return OnContextItemSelected(item) || Fragments.ContextItemSelected(item) || SupportStore != null && SupportStore.ContextItemSelected(item);
		}

		/// <summary>The options menu as the app builds it (activity, then fragments with menus): made
		/// once until invalidated, prepared again when asked.</summary>
		internal IMenu GetOptionsMenu(bool prepare)
		{
			if (OptionsMenu == null) {
				var menu = new Menu(this);
				if (OnCreateOptionsMenu(menu))
					EachStore(s => s.CreateOptionsMenu(menu, MenuInflater));
				OptionsMenu = menu;
				prepare = true;
			}
			if (prepare)
				OnPrepareOptionsMenu(OptionsMenu);
			return OptionsMenu;
		}

		internal virtual bool SelectOptionsItem(IMenuItem item)
		{
			return OnOptionsItemSelected(item) || Fragments.OptionsItemSelected(item) || SupportStore != null && SupportStore.OptionsItemSelected(item);
		}

		#endregion

		#region Content

		public virtual void SetContentView(int layoutResID)
		{
			Window.SetContentView(layoutResID);
		}

		public virtual void SetContentView(View view)
		{
			Window.SetContentView(view);
		}

		public View FindViewById(int id)
		{
			return Window.FindViewById(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)Window.FindViewById(id);
		}

		public void RunOnUiThread(Action action)
		{
			var main = Looper.MainLooper;
			if (main.IsCurrentThread)
				action();
			else
				new Handler(main).Post(action);
		}

		public void RunOnUiThread(Java.Lang.IRunnable action)
		{
			RunOnUiThread(action.Run);
		}

		#endregion

		#region Starting and finishing

		public override void StartActivity(Intent intent)
		{
			AppHost.StartActivity(this, intent, -1, null);
		}

		public virtual void StartActivityForResult(Intent intent, int requestCode)
		{
			AppHost.StartActivity(this, intent, requestCode, this);
		}

		public virtual void StartActivityForResult(Type activityType, int requestCode)
		{
			StartActivityForResult(new Intent(this, activityType), requestCode);
		}

		public void SetResult(Result resultCode)
		{
			SetResult(resultCode, null);
		}

		public void SetResult(Result resultCode, Intent data)
		{
			ResultCode = resultCode;
			ResultData = data;
		}

		public virtual void Finish()
		{
			if (finishing)
				return;
			finishing = true;
			AppHost.FinishActivity(this);
		}

		#endregion

		#region Host calls

		internal void PerformCreate(Bundle state)
		{
			EachStore(s => s.DispatchCreate());
			OnCreate(state);
			EachStore(s => s.DispatchActivityCreated());
		}

		internal void PerformStart(bool restart)
		{
			OnStart();
			EachStore(s => s.DispatchStart());
		}

		internal void PerformResume()
		{
			OnResume();
			EachStore(s => s.DispatchResume());
		}

		internal void PerformPause()
		{
			EachStore(s => s.DispatchPause());
			OnPause();
		}

		internal void PerformStop()
		{
			EachStore(s => s.DispatchStop());
			OnStop();
		}

		internal void PerformDestroy()
		{
			EachStore(s => s.DispatchDestroy());
			OnDestroy();
		}

		internal void PerformNewIntent(Intent newIntent)
		{
			OnNewIntent(newIntent);
		}

		/// <summary>A result for a fragment goes to that fragment, otherwise to the activity.</summary>
		internal void PerformActivityResult(int requestCode, Result resultCode, Intent data, object fragment)
		{
			var f = fragment as IFragment;
			if (f != null)
				f.DoActivityResult(requestCode, (int)resultCode, data);
			else
				OnActivityResult(requestCode, resultCode, data);
		}

		internal void PerformSaveInstanceState(Bundle outState)
		{
			OnSaveInstanceState(outState);
		}

		internal void MarkFinishing()
		{
			finishing = true;
		}

		#endregion
	}
}
