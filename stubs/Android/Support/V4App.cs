// Part of the stand-in of the Android support library v4 (host): fragments, dialog fragments, the
// fragment activity, loaders and NotificationCompat. Fragments run on the host's fragment machinery
// (App/Fragments.cs); loaders load on a worker thread and deliver on the main thread.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Host;

namespace Android.Support.V4.App
{
	using View = Android.Views.View;

	public class Fragment : Java.Lang.Object, IFragment
	{
		readonly FragmentRecord rec = new FragmentRecord();
		LoaderManager loaders;
		FragmentRecord IFragment.Rec { get { return rec; } }

		public Fragment()
		{
		}

		protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public FragmentActivity Activity { get { return rec.Activity as FragmentActivity; } }
		public Context Context { get { return rec.Activity; } }
		public Bundle Arguments { get { return rec.Arguments; } set { rec.Arguments = value; } }
		public View View { get { return rec.View; } }
		public int Id { get { return rec.Id; } }
		public string Tag { get { return rec.Tag; } }
		public bool IsAdded { get { return rec.Activity != null && rec.Added; } }
		public bool IsVisible { get { return IsAdded && !rec.Hidden && rec.View != null; } }
		public FragmentManager FragmentManager { get { return rec.Store == null ? null : new FragmentManager(rec.Store); } }
		/// <summary>
		/// Resources dereferences rec.Activity, so a fragment that is not attached gets a
		/// NullReferenceException here. The support library throws an IllegalStateException saying
		/// the fragment is not attached to an activity.
		/// </summary>
		public Android.Content.Res.Resources Resources { get { return rec.Activity.Resources; } }
		public bool HasOptionsMenu { get { return rec.HasMenu; } set { rec.HasMenu = value; } }

		/// <summary>Loaders of this fragment; they run while the fragment is started.</summary>
		public LoaderManager LoaderManager { get { return loaders ?? (loaders = new LoaderManager(() => rec.Activity, rec.Level >= FragmentStore.Started)); } }

		public void SetHasOptionsMenu(bool hasMenu) { rec.HasMenu = hasMenu; }
		public string GetString(int resId) { return Resources.GetString(resId); }
		public string GetString(int resId, params Java.Lang.Object[] formatArgs) { return Resources.GetString(resId, formatArgs); }
		public void StartActivity(Intent intent) { rec.Activity.StartActivity(intent); }
		public void StartActivityForResult(Intent intent, int requestCode) { AppHost.StartActivity(rec.Activity, intent, requestCode, rec.Activity, this); }
		/// <summary>
		/// This stub always passes null as the menu info. Android passes the view's own context
		/// menu info, such as the pressed item's position for a list view.
		/// </summary>
		public void RegisterForContextMenu(View view) { view.ContextMenuListener = (menu, v) => OnCreateContextMenu(menu, v, null); }

		public virtual void OnAttach(Android.App.Activity activity) { }
		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return null; }
		public virtual void OnActivityCreated(Bundle savedInstanceState) { }
		public virtual void OnStart() { }
		public virtual void OnResume() { }
		public virtual void OnPause() { }
		public virtual void OnStop() { }
		public virtual void OnDestroyView() { }
		public virtual void OnDestroy() { }
		public virtual void OnSaveInstanceState(Bundle outState) { }
		public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
		public virtual void OnPrepareOptionsMenu(IMenu menu) { }
		public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }
		public virtual void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { }
		public virtual bool OnContextItemSelected(IMenuItem item) { return false; }
		public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

		void IFragment.DoAttach(Android.App.Activity activity) { OnAttach(activity); }
		void IFragment.DoCreate(Bundle state) { OnCreate(state); }
		View IFragment.DoCreateView(LayoutInflater inflater, ViewGroup container, Bundle state) { return PerformCreateView(inflater, container, state); }
		void IFragment.DoActivityCreated(Bundle state) { OnActivityCreated(state); }

		void IFragment.DoStart()
		{
			OnStart();
			if (loaders != null)
				loaders.DoStart();
			PerformStart();
		}

		void IFragment.DoResume() { OnResume(); }
		void IFragment.DoPause() { OnPause(); }

		void IFragment.DoStop()
		{
			OnStop();
			if (loaders != null)
				loaders.DoStop();
		}

		void IFragment.DoDestroyView() { PerformDestroyView(); }

		void IFragment.DoDestroy()
		{
			OnDestroy();
			if (loaders != null)
				loaders.DoDestroy();
		}

		void IFragment.DoDetach() { rec.Activity = null; }

		void IFragment.DoCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			OnCreateOptionsMenu(menu, inflater);
			OnPrepareOptionsMenu(menu);
		}

		bool IFragment.DoOptionsItemSelected(IMenuItem item) { return OnOptionsItemSelected(item); }
		bool IFragment.DoContextItemSelected(IMenuItem item) { return OnContextItemSelected(item); }
		void IFragment.DoActivityResult(int requestCode, int resultCode, Intent data) { OnActivityResult(requestCode, resultCode, data); }

		internal virtual View PerformCreateView(LayoutInflater inflater, ViewGroup container, Bundle state)
		{
			return OnCreateView(inflater, container, state);
		}

		internal virtual void PerformStart()
		{
		}

		internal virtual void PerformDestroyView()
		{
			OnDestroyView();
		}
	}

	/// <summary>A fragment that shows a dialog: the dialog appears when the fragment starts.</summary>
	public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
	{

		Dialog dialog;
		bool dismissed;
		bool cancelable = true;

		public DialogFragment()
		{
		}

		protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public Dialog Dialog { get { return dialog; } }
		public bool Cancelable { get { return cancelable; } set { cancelable = value; if (dialog != null) dialog.SetCancelable(value); } }
		public bool ShowsDialog { get; set; } = true;

		/// <summary>
		/// This stub ignores both arguments. The support DialogFragment stores them and uses them
		/// when OnCreateDialog builds the dialog, for example to drop the title or to apply the
		/// theme.
		/// </summary>
		public void SetStyle(int style, int theme) { }

		public virtual Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			return new Dialog(Activity);
		}

		public virtual void OnCancel(IDialogInterface dialog)
		{
		}

		public virtual void OnDismiss(IDialogInterface dialog)
		{
			if (!dismissed)
				DismissInternal();
		}

		public void Show(FragmentManager manager, string tag)
		{
			dismissed = false;
			manager.BeginTransaction().Add(this, tag).Commit();
		}

		public int Show(FragmentTransaction transaction, string tag)
		{
			dismissed = false;
			return transaction.Add(this, tag).Commit();
		}

		public void Dismiss()
		{
			DismissInternal();
		}

		void DismissInternal()
		{
			if (dismissed)
				return;
			dismissed = true;
			if (dialog != null)
				dialog.Dismiss();
			var fm = FragmentManager;
			if (fm != null && IsAdded)
				fm.BeginTransaction().Remove(this).Commit();
		}

		internal override View PerformCreateView(LayoutInflater inflater, ViewGroup container, Bundle state)
		{
			var view = OnCreateView(inflater, null, state);
			if (!ShowsDialog)
				return view;
			dialog = OnCreateDialog(state);
			if (view != null)
				dialog.SetContentView(view);
			dialog.SetCancelable(cancelable);
			dialog.OwnerActivity = Activity;
			dialog.SetOnCancelListener(this);
			dialog.SetOnDismissListener(this);
			return view;
		}

		internal override void PerformStart()
		{
			if (dialog != null && !dismissed)
				dialog.Show();
		}

		internal override void PerformDestroyView()
		{
			base.PerformDestroyView();
			if (dialog != null) {
				dismissed = true;
				dialog.Dismiss();
				dialog = null;
			}
		}
	}

	public class FragmentActivity : Android.App.Activity
	{
		public FragmentActivity()
		{
			SupportStore = new FragmentStore(this, true);
		}

		protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			SupportStore = new FragmentStore(this, true);
		}

		public FragmentManager SupportFragmentManager { get { return new FragmentManager(SupportStore); } }

		public virtual void SupportInvalidateOptionsMenu()
		{
			InvalidateOptionsMenu();
		}

		public override void OnBackPressed()
		{
			if (SupportStore.PopBackStack())
				return;
			base.OnBackPressed();
		}

	}

	public class FragmentManager : Java.Lang.Object
	{
		readonly FragmentStore store;

		internal FragmentManager(FragmentStore store)
		{
			this.store = store;
		}

		public int BackStackEntryCount { get { return store.BackStackEntryCount; } }
		public IList<Fragment> Fragments { get { return store.Added.OfType<Fragment>().ToList(); } }
		public FragmentTransaction BeginTransaction() { return new FragmentTransaction(store); }
		public Fragment FindFragmentById(int id) { return store.FindById(id) as Fragment; }
		public Fragment FindFragmentByTag(string tag) { return store.FindByTag(tag) as Fragment; }
		public void PopBackStack() { new Handler(Looper.MainLooper).Post(() => store.PopBackStack()); }
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		readonly TransactionBuilder t;

		internal FragmentTransaction(FragmentStore store)
		{
			t = new TransactionBuilder(store);
		}

		public FragmentTransaction Add(int containerViewId, Fragment fragment) { t.Add(containerViewId, fragment, null, false); return this; }
		public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { t.Add(containerViewId, fragment, tag, false); return this; }
		public FragmentTransaction Add(Fragment fragment, string tag) { t.Add(0, fragment, tag, false); return this; }
		public FragmentTransaction Replace(int containerViewId, Fragment fragment) { t.Add(containerViewId, fragment, null, true); return this; }
		public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) { t.Add(containerViewId, fragment, tag, true); return this; }
		public FragmentTransaction Remove(Fragment fragment) { t.Do(FragmentStore.Op.Remove, fragment); return this; }
		public FragmentTransaction Hide(Fragment fragment) { t.Do(FragmentStore.Op.Hide, fragment); return this; }
		public FragmentTransaction Show(Fragment fragment) { t.Do(FragmentStore.Op.Show, fragment); return this; }
		public FragmentTransaction AddToBackStack(string name) { t.AddToBackStack(name); return this; }
		public int Commit() { return t.Commit(); }
	}

	/// <summary>
	/// The loaders of one activity or fragment, by id. A loader runs while its owner is started;
	/// its results reach the callbacks on the main thread.
	/// </summary>
	public class LoaderManager : Java.Lang.Object
	{
		public interface ILoaderCallbacks : IJavaObject, IDisposable
		{
			Android.Support.V4.Content.Loader OnCreateLoader(int id, Bundle args);
			void OnLoadFinished(Android.Support.V4.Content.Loader loader, Java.Lang.Object data);
			void OnLoaderReset(Android.Support.V4.Content.Loader loader);
		}

		sealed class Info
		{
			public Android.Support.V4.Content.Loader Loader;
			public ILoaderCallbacks Callbacks;
			public bool HaveData;
			public Java.Lang.Object Data;
		}

		readonly Func<Context> owner;
		readonly Dictionary<int, Info> loaders = new Dictionary<int, Info>();
		bool started;

		internal LoaderManager(Func<Context> owner, bool started)
		{
			this.owner = owner;
			this.started = started;
		}

		public Android.Support.V4.Content.Loader InitLoader(int id, Bundle args, ILoaderCallbacks callback)
		{
			Info info;
			if (loaders.TryGetValue(id, out info)) {
				info.Callbacks = callback;
				if (info.HaveData && started) {
					var data = info.Data;
					callback.OnLoadFinished(info.Loader, data);
				}
				return info.Loader;
			}
			return Create(id, args, callback);
		}

		public Android.Support.V4.Content.Loader RestartLoader(int id, Bundle args, ILoaderCallbacks callback)
		{
			Info old;
			if (loaders.TryGetValue(id, out old)) {
				loaders.Remove(id);
				old.Loader.Listener = null;
				old.Loader.Abandon();
				old.Loader.Reset();
			}
			return Create(id, args, callback);
		}

		public void DestroyLoader(int id)
		{
			Info info;
			if (!loaders.TryGetValue(id, out info))
				return;
			loaders.Remove(id);
			info.Loader.Listener = null;
			if (info.HaveData)
				info.Callbacks.OnLoaderReset(info.Loader);
			info.Loader.Reset();
		}

		Android.Support.V4.Content.Loader Create(int id, Bundle args, ILoaderCallbacks callback)
		{
			var loader = callback.OnCreateLoader(id, args);
			if (loader == null)
				return null;
			var info = new Info { Loader = loader, Callbacks = callback };
			loader.Id = id;
			loader.Listener = (l, data) => {
				if (!loaders.ContainsValue(info))
					return;
				info.HaveData = true;
				info.Data = data;
				if (started)
					info.Callbacks.OnLoadFinished(l, data);
			};
			loaders[id] = info;
			if (started)
				loader.StartLoading();
			return loader;
		}

		internal void DoStart()
		{
			if (started)
				return;
			started = true;
			foreach (var info in loaders.Values.ToList())
				info.Loader.StartLoading();
		}

		internal void DoStop()
		{
			if (!started)
				return;
			started = false;
			foreach (var info in loaders.Values.ToList())
				info.Loader.StopLoading();
		}

		internal void DoDestroy()
		{
			DoStop();
			foreach (var id in loaders.Keys.ToList())
				DestroyLoader(id);
		}
	}

	public class NotificationCompat : Java.Lang.Object
	{

		public abstract class Style : Java.Lang.Object
		{
			internal abstract void Apply(Notification n);
		}

		public class BigTextStyle : Style
		{
			string text;
			string summary;

			public BigTextStyle BigText(string cs) { text = cs; return this; }
			public BigTextStyle SetSummaryText(string cs) { summary = cs; return this; }

			internal override void Apply(Notification n)
			{
				n.BigText = text;
				if (summary != null)
					n.ContentInfo = summary;
			}
		}

		public class BigPictureStyle : Style
		{
			string summary;

			/// <summary>
			/// This stub discards the bitmap, so nothing of the picture reaches the notification.
			/// The support library keeps it as the large image of the expanded notification.
			/// </summary>
			public BigPictureStyle BigPicture(Bitmap b) { return this; }
			public BigPictureStyle SetSummaryText(string cs) { summary = cs; return this; }

			internal override void Apply(Notification n)
			{
				if (summary != null)
					n.BigText = summary;
			}
		}

		public class InboxStyle : Style
		{
			readonly List<string> lines = new List<string>();
			string summary;

			public InboxStyle AddLine(string cs) { lines.Add(cs); return this; }
			public InboxStyle SetSummaryText(string cs) { summary = cs; return this; }

			internal override void Apply(Notification n)
			{
				n.Lines = lines.ToList();
				if (summary != null)
					n.ContentInfo = summary;
			}
		}

		public class Builder : Java.Lang.Object
		{
			readonly Context context;
			readonly Notification n = new Notification();
			Style style;

			public Builder(Context context)
			{
				this.context = context;
			}

			public Builder SetContentTitle(string title) { n.ContentTitle = title; return this; }
			public Builder SetContentText(string text) { n.ContentText = text; return this; }
			public Builder SetContentInfo(string info) { n.ContentInfo = info; return this; }
			public Builder SetTicker(string tickerText) { n.TickerText = tickerText; return this; }
			public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
			public Builder SetSmallIcon(int icon) { n.Icon = icon; return this; }
			/// <summary>
			/// This stub ignores the bitmap. The support library shows it as the notification's
			/// large icon.
			/// </summary>
			public Builder SetLargeIcon(Bitmap icon) { return this; }
			public Builder SetWhen(long when) { n.When = when; return this; }
			public Builder SetDefaults(int defaults) { n.Defaults = (NotificationDefaults)defaults; return this; }
			/// <summary>
			/// This stub only sets the ShowLights flag and discards the colour and the on and off
			/// times. The support library copies all three into the notification.
			/// </summary>
			public Builder SetLights(int argb, int onMs, int offMs) { n.Flags |= NotificationFlags.ShowLights; return this; }
			public Builder SetAutoCancel(bool autoCancel) { Flag(NotificationFlags.AutoCancel, autoCancel); return this; }
			public Builder SetStyle(Style style) { this.style = style; return this; }

			public Builder AddAction(int icon, string title, PendingIntent intent)
			{
				if (n.Actions == null)
					n.Actions = new List<Tuple<int, string, PendingIntent>>();
				n.Actions.Add(Tuple.Create(icon, title, intent));
				return this;
			}

			void Flag(NotificationFlags flag, bool on)
			{
				n.Flags = on ? n.Flags | flag : n.Flags & ~flag;
			}

			public Notification Build()
			{
				if (style != null)
					style.Apply(n);
				return n;
			}
		}
	}
}

namespace Android.Support.V4.Content
{
	/// <summary>Loads data for a loader manager; results go back through DeliverResult.</summary>
	public class Loader : Java.Lang.Object
	{
		readonly Context context;
		bool contentChanged;

		public Loader(Context context)
		{
			this.context = context.ApplicationContext ?? context;
			IsReset = true;
		}

		protected Loader(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			IsReset = true;
		}

		internal Action<Loader, Java.Lang.Object> Listener;

		public Context Context { get { return context; } }
		public int Id { get; internal set; }
		public bool IsStarted { get; private set; }
		public bool IsAbandoned { get; private set; }
		public bool IsReset { get; private set; }

		public virtual void DeliverResult(Java.Lang.Object data)
		{
			var l = Listener;
			if (l != null)
				l(this, data);
		}

		public void StartLoading()
		{
			IsStarted = true;
			IsReset = false;
			IsAbandoned = false;
			OnStartLoading();
		}

		protected virtual void OnStartLoading()
		{
		}

		public void ForceLoad()
		{
			OnForceLoad();
		}

		protected virtual void OnForceLoad()
		{
		}

		public void StopLoading()
		{
			IsStarted = false;
			OnStopLoading();
		}

		protected virtual void OnStopLoading()
		{
		}

		public void Abandon()
		{
			IsAbandoned = true;
			OnAbandon();
		}

		protected virtual void OnAbandon()
		{
		}

		public void Reset()
		{
			OnReset();
			IsReset = true;
			IsStarted = false;
			IsAbandoned = false;
			contentChanged = false;
		}

		protected virtual void OnReset()
		{
		}

		/// <summary>
		/// In this stub nothing ever sets contentChanged, so this always returns false. In the
		/// support library, OnContentChanged sets the flag when the loader is stopped and forces a
		/// load when it is started.
		/// </summary>
		public bool TakeContentChanged()
		{
			var changed = contentChanged;
			contentChanged = false;
			return changed;
		}

	}

	/// <summary>LoadInBackground runs on a worker thread; the result is delivered on the main thread.</summary>
	public abstract class AsyncTaskLoader : Loader
	{
		sealed class Task
		{
			public bool Canceled;
		}

		Task current;

		protected AsyncTaskLoader(Context context) : base(context)
		{
		}

		protected AsyncTaskLoader(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public abstract Java.Lang.Object LoadInBackground();

		protected override void OnForceLoad()
		{
			base.OnForceLoad();
			CancelLoad();
			var task = current = new Task();
			var main = new Handler(Looper.MainLooper);
			System.Threading.ThreadPool.QueueUserWorkItem(_ => {
				Java.Lang.Object result = null;
				Exception error = null;
				try {
					result = LoadInBackground();
				} catch (Exception e) {
					error = e;
				}
				main.Post(() => {
					if (error != null) {
						if (current == task)
							current = null;
						AppHost.ReportCrash(error);
						return;
					}
					if (task.Canceled || current != task) {
						OnCanceled(result);
						return;
					}
					current = null;
					if (IsAbandoned)
						OnCanceled(result);
					else
						DeliverResult(result);
				});
			});
		}

		/// <summary>Marks a running load so its result is handed to OnCanceled instead.</summary>
		public bool CancelLoad()
		{
			if (current == null)
				return false;
			current.Canceled = true;
			current = null;
			return true;
		}

		public virtual void OnCanceled(Java.Lang.Object data)
		{
		}

	}
}
