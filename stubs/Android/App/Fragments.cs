// Part of the stand-in of Mono.Android (host): the fragment machinery shared by Android.App.Fragment
// and the support library's Fragment: an activity's fragments follow its lifecycle, transactions
// (add, replace, remove, show, hide) run on the main thread and can be popped from a back stack.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	/// <summary>What the store keeps of each fragment.</summary>
	internal sealed class FragmentRecord
	{
		public Activity Activity;
		public FragmentStore Store;
		public int Id;
		public int ContainerId;
		public string Tag;
		public bool Hidden;
		public bool Added;
		public bool InLayout;
		public bool HasMenu;
		public View View;
		public int Level;
		public Bundle Arguments;
		public Dictionary<int, object> ViewState;
	}

	/// <summary>The calls the store makes on a fragment of either kind.</summary>
	internal interface IFragment
	{
		FragmentRecord Rec { get; }
		void DoAttach(Activity activity);
		void DoCreate(Bundle state);
		View DoCreateView(LayoutInflater inflater, ViewGroup container, Bundle state);
		void DoActivityCreated(Bundle state);
		void DoStart();
		void DoResume();
		void DoPause();
		void DoStop();
		void DoDestroyView();
		void DoDestroy();
		void DoDetach();
		void DoCreateOptionsMenu(IMenu menu, MenuInflater inflater);
		bool DoOptionsItemSelected(IMenuItem item);
		bool DoContextItemSelected(IMenuItem item);
		void DoActivityResult(int requestCode, int resultCode, Intent data);
	}

	internal sealed class FragmentStore
	{
		internal const int Initializing = 0, Created = 1, ActivityCreated = 2, Started = 3, Resumed = 4;

		internal enum Op { Add, Remove, Hide, Show }

		internal sealed class Record
		{
			public readonly List<Tuple<Op, IFragment, int, string>> Ops = new List<Tuple<Op, IFragment, int, string>>();
			public string Name;
			public bool AddToBackStack;
		}

		readonly Activity owner;
		readonly List<IFragment> added = new List<IFragment>();
		readonly List<Record> backStack = new List<Record>();
		readonly List<Record> pending = new List<Record>();
		int level;

		public FragmentStore(Activity owner, bool support)
		{
			this.owner = owner;
			Support = support;
		}

		public bool Support { get; private set; }
		public Activity Owner { get { return owner; } }
		public int BackStackEntryCount { get { return backStack.Count; } }
		public IList<IFragment> Added { get { return added.ToList(); } }
		public bool Destroyed { get { return level < 0; } }

		#region Lookup

		public IFragment FindById(int id)
		{
			return added.LastOrDefault(f => f.Rec.Id == id) ?? added.LastOrDefault(f => f.Rec.ContainerId == id);
		}

		public IFragment FindByTag(string tag)
		{
			return tag == null ? null : added.LastOrDefault(f => f.Rec.Tag == tag);
		}

		#endregion

		#region Transactions

		public void Enqueue(Record record)
		{
			lock (pending)
				pending.Add(record);
			var main = Looper.MainLooper;
			new Handler(main).Post(() => ExecPending());
		}

		public bool ExecPending()
		{
			bool any = false;
			while (true) {
				Record next;
				lock (pending) {
					if (pending.Count == 0)
						return any;
					next = pending[0];
					pending.RemoveAt(0);
				}
				if (Destroyed)
					continue;
				any = true;
				Run(next);
			}
		}

		void Run(Record record)
		{
			var done = new Record { Name = record.Name, AddToBackStack = record.AddToBackStack };
			foreach (var op in record.Ops) {
				var f = op.Item2;
				switch (op.Item1) {
				case Op.Add:
					if (op.Item4 == "replace") {
						foreach (var old in added.Where(g => g.Rec.ContainerId == op.Item3 && g != f).ToList()) {
							RemoveFragment(old, record.AddToBackStack);
							done.Ops.Add(Tuple.Create(Op.Remove, old, old.Rec.ContainerId, (string)null));
						}
					}
					AddFragment(f, op.Item3);
					done.Ops.Add(Tuple.Create(Op.Add, f, op.Item3, (string)null));
					break;
				case Op.Remove:
					if (!added.Contains(f))
						break;
					RemoveFragment(f, record.AddToBackStack);
					done.Ops.Add(op);
					break;
				case Op.Hide:
				case Op.Show:
					SetHidden(f, op.Item1 == Op.Hide);
					done.Ops.Add(op);
					break;
				}
			}
			if (record.AddToBackStack)
				backStack.Add(done);
			owner.OptionsMenu = null;
		}

		void AddFragment(IFragment f, int containerId)
		{
			var r = f.Rec;
			if (containerId != 0) {
				r.ContainerId = containerId;
				r.Id = containerId;
			}
			r.Store = this;
			r.Added = true;
			if (!added.Contains(f))
				added.Add(f);
			Move(f, Math.Max(level, Initializing));
		}

		/// <summary>A fragment removed by a back-stack transaction only loses its view, as on Android.</summary>
		void RemoveFragment(IFragment f, bool keep = false)
		{
			added.Remove(f);
			f.Rec.Added = false;
			Move(f, keep ? Created : Initializing);
		}

		void SetHidden(IFragment f, bool hidden)
		{
			var r = f.Rec;
			if (r.Hidden == hidden)
				return;
			r.Hidden = hidden;
			if (r.View != null)
				r.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
		}

		/// <summary>Undoes the last back stack record; false when there is none.</summary>
		public bool PopBackStack()
		{
			ExecPending();
			if (backStack.Count == 0)
				return false;
			var record = backStack[backStack.Count - 1];
			backStack.RemoveAt(backStack.Count - 1);
			owner.OptionsMenu = null;
			for (int i = record.Ops.Count - 1; i >= 0; i--) {
				var op = record.Ops[i];
				switch (op.Item1) {
				case Op.Add: RemoveFragment(op.Item2); break;
				case Op.Remove: AddFragment(op.Item2, op.Item3); break;
				case Op.Hide: SetHidden(op.Item2, false); break;
				case Op.Show: SetHidden(op.Item2, true); break;
				}
			}
			return true;
		}

		/// <summary>A &lt;fragment&gt; element of a layout: created and given its view at once.</summary>
		public View AddFromLayout(IFragment f, int id, string tag, ViewGroup parent)
		{
			var existing = id != 0 ? added.FirstOrDefault(g => g.Rec.InLayout && g.Rec.Id == id) : FindByTag(tag);
			if (existing != null && existing.Rec.View != null)
				return existing.Rec.View;
			var r = f.Rec;
			r.Id = id;
			r.ContainerId = parent == null ? 0 : parent.Id;
			r.Tag = tag;
			r.InLayout = true;
			r.Store = this;
			r.Added = true;
			added.Add(f);
			Move(f, Math.Max(level, Created), parent);
			return r.View;
		}

		#endregion

		#region Lifecycle

		void Move(IFragment f, int target, ViewGroup layoutParent = null)
		{
			var r = f.Rec;
			while (r.Level < target) {
				switch (r.Level) {
				case Initializing:
					r.Activity = owner;
					f.DoAttach(owner);
					// Saved state is always null in this stub: DoCreate, DoCreateView and
					// DoActivityCreated get no bundle, whereas Android passes the state saved
					// before the activity was recreated.
					f.DoCreate(null);
					r.Level = Created;
					if (r.InLayout)
						CreateView(f, layoutParent);
					break;
				case Created:
					if (!r.InLayout)
						CreateView(f, r.ContainerId == 0 ? null : owner.FindViewById(r.ContainerId) as ViewGroup);
					f.DoActivityCreated(null);
					if (r.View != null && r.ViewState != null)
						RestoreViews(r.View, r.ViewState);
					r.ViewState = null;
					r.Level = ActivityCreated;
					break;
				case ActivityCreated:
					f.DoStart();
					r.Level = Started;
					break;
				default:
					f.DoResume();
					r.Level = Resumed;
					break;
				}
			}
			while (r.Level > target) {
				switch (r.Level) {
				case Resumed:
					f.DoPause();
					r.Level = Started;
					break;
				case Started:
					f.DoStop();
					r.Level = ActivityCreated;
					break;
				case ActivityCreated:
					// Only EditText text and CompoundButton checks survive here; Android keeps the
					// saved state of every view with an id.
					if (r.View != null)
						SaveViews(r.View, r.ViewState = new Dictionary<int, object>());
					f.DoDestroyView();
					if (r.View != null && !r.InLayout) {
						var parent = r.View.Parent as ViewGroup;
						if (parent != null)
							parent.RemoveView(r.View);
					}
					r.View = null;
					r.Level = Created;
					break;
				default:
					f.DoDestroy();
					f.DoDetach();
					r.ViewState = null;
					r.Level = Initializing;
					break;
				}
			}
		}

		/// <summary>The views' state kept by id while the fragment has no view: an EditText's text,
		/// a CompoundButton's check.</summary>
		static void SaveViews(View view, Dictionary<int, object> states)
		{
			if (view is Widget.EditText && view.Id != -1)
				states[view.Id] = ((Widget.EditText)view).Text;
			else if (view is Widget.CompoundButton && view.Id != -1)
				states[view.Id] = ((Widget.CompoundButton)view).Checked;
			var group = view as ViewGroup;
			if (group != null)
				foreach (var child in group.Children)
					SaveViews(child, states);
		}

		static void RestoreViews(View view, Dictionary<int, object> states)
		{
			object state;
			if (states.TryGetValue(view.Id, out state)) {
				if (view is Widget.EditText)
					((Widget.EditText)view).Text = (string)state;
				else if (view is Widget.CompoundButton)
					((Widget.CompoundButton)view).Checked = (bool)state;
			}
			var group = view as ViewGroup;
			if (group != null)
				foreach (var child in group.Children)
					RestoreViews(child, states);
		}

		void CreateView(IFragment f, ViewGroup container)
		{
			var r = f.Rec;
			var view = f.DoCreateView(LayoutInflater.From(owner), container, null);
			r.View = view;
			if (view == null)
				return;
			if (container != null && !r.InLayout && view.Parent == null)
				container.AddView(view);
			if (r.Hidden)
				view.Visibility = ViewStates.Gone;
		}

		void MoveAll(int target)
		{
			level = target;
			foreach (var f in added.ToList())
				Move(f, target);
		}

		public void DispatchCreate() { level = Math.Max(level, Created); }
		public void DispatchActivityCreated() { MoveAll(ActivityCreated); }
		public void DispatchStart() { ExecPending(); MoveAll(Started); }
		public void DispatchResume() { MoveAll(Resumed); ExecPending(); }
		public void DispatchPause() { MoveAll(Started); }
		public void DispatchStop() { MoveAll(ActivityCreated); }

		public void DispatchDestroy()
		{
			MoveAll(Initializing);
			level = -1;
		}

		public void CreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			foreach (var f in added.ToList())
				if (f.Rec.HasMenu && !f.Rec.Hidden)
					f.DoCreateOptionsMenu(menu, inflater);
		}

		public bool OptionsItemSelected(IMenuItem item)
		{
			foreach (var f in added.ToList())
				if (f.Rec.HasMenu && !f.Rec.Hidden && f.DoOptionsItemSelected(item))
					return true;
			return false;
		}

		public bool ContextItemSelected(IMenuItem item)
		{
			return added.ToList().Any(f => !f.Rec.Hidden && f.DoContextItemSelected(item));
		}

		#endregion
	}

	public enum FragmentTransit
	{
		None = 0,
		FragmentOpen = 4097,
		FragmentClose = 8194,
		FragmentFade = 4099,
	}

	/// <summary>A transaction of either fragment kind: collects operations, commit runs them on the main thread.</summary>
	internal sealed class TransactionBuilder
	{
		readonly FragmentStore store;
		readonly FragmentStore.Record record = new FragmentStore.Record();
		bool committed;

		public TransactionBuilder(FragmentStore store)
		{
			this.store = store;
		}

		public void Add(int containerId, IFragment f, string tag, bool replace)
		{
			if (tag != null)
				f.Rec.Tag = tag;
			record.Ops.Add(Tuple.Create(FragmentStore.Op.Add, f, containerId, replace ? "replace" : null));
		}

		public void Do(FragmentStore.Op op, IFragment f)
		{
			record.Ops.Add(Tuple.Create(op, f, f.Rec.ContainerId, (string)null));
		}

		public void AddToBackStack(string name)
		{
			record.AddToBackStack = true;
			record.Name = name;
		}

		public int Commit()
		{
			if (committed)
				throw new Java.Lang.RuntimeException("commit already called");
			committed = true;
			store.Enqueue(record);
			return record.AddToBackStack ? store.BackStackEntryCount : -1;
		}

	}

	public class Fragment : Java.Lang.Object, IFragment
	{
		readonly FragmentRecord rec = new FragmentRecord();
		FragmentRecord IFragment.Rec { get { return rec; } }

		public Fragment()
		{
		}

		protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public Activity Activity { get { return rec.Activity; } }
		public Bundle Arguments { get { return rec.Arguments; } set { rec.Arguments = value; } }
		public View View { get { return rec.View; } }
		public int Id { get { return rec.Id; } }
		public string Tag { get { return rec.Tag; } }
		public bool IsAdded { get { return rec.Activity != null && rec.Added; } }
		public bool IsVisible { get { return IsAdded && !rec.Hidden && rec.View != null; } }
		public FragmentManager FragmentManager { get { return rec.Store == null ? null : new FragmentManager(rec.Store); } }
		/// <summary>
		/// Throws a NullReferenceException when the fragment has no activity; Android's
		/// getResources throws IllegalStateException when the fragment is not attached.
		/// </summary>
		public Android.Content.Res.Resources Resources { get { return rec.Activity.Resources; } }
		public bool HasOptionsMenu { get { return rec.HasMenu; } set { rec.HasMenu = value; } }

		public void SetHasOptionsMenu(bool hasMenu) { rec.HasMenu = hasMenu; }
		public string GetString(int resId) { return Resources.GetString(resId); }
		public string GetString(int resId, params Java.Lang.Object[] formatArgs) { return Resources.GetString(resId, formatArgs); }
		public void StartActivity(Intent intent) { rec.Activity.StartActivity(intent); }
		public void StartActivityForResult(Intent intent, int requestCode) { Host.AppHost.StartActivity(rec.Activity, intent, requestCode, rec.Activity, this); }
		public void RegisterForContextMenu(View view) { rec.Activity.RegisterForContextMenu(view); }

		public virtual void OnAttach(Activity activity) { }
		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return null; }
		public virtual void OnActivityCreated(Bundle savedInstanceState) { }
		public virtual void OnStart() { }
		public virtual void OnResume() { }
		public virtual void OnPause() { }
		public virtual void OnStop() { }
		public virtual void OnDestroyView() { }
		public virtual void OnDestroy() { }
		/// <summary>
		/// Never called in this stub, whose store has no call for it; Android calls it when the
		/// activity saves its state.
		/// </summary>
		public virtual void OnSaveInstanceState(Bundle outState) { }
		public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
		public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }
		public virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

		void IFragment.DoAttach(Activity activity) { OnAttach(activity); }
		void IFragment.DoCreate(Bundle state) { OnCreate(state); }
		View IFragment.DoCreateView(LayoutInflater inflater, ViewGroup container, Bundle state) { return OnCreateView(inflater, container, state); }
		void IFragment.DoActivityCreated(Bundle state) { OnActivityCreated(state); }
		void IFragment.DoStart() { OnStart(); }
		void IFragment.DoResume() { OnResume(); }
		void IFragment.DoPause() { OnPause(); }
		void IFragment.DoStop() { OnStop(); }
		void IFragment.DoDestroyView() { OnDestroyView(); }
		void IFragment.DoDestroy() { OnDestroy(); }
		/// <summary>
		/// Detach only clears the activity here; Android also calls the fragment's onDetach.
		/// </summary>
		void IFragment.DoDetach() { rec.Activity = null; }
		void IFragment.DoCreateOptionsMenu(IMenu menu, MenuInflater inflater) { OnCreateOptionsMenu(menu, inflater); }
		bool IFragment.DoOptionsItemSelected(IMenuItem item) { return OnOptionsItemSelected(item); }
		/// <summary>
		/// Always false here, so fragments never see context menu items; Android calls the
		/// fragment's onContextItemSelected.
		/// </summary>
		bool IFragment.DoContextItemSelected(IMenuItem item) { return false; }
		void IFragment.DoActivityResult(int requestCode, int resultCode, Intent data) { OnActivityResult(requestCode, (Result)resultCode, data); }
	}

	public class FragmentManager : Java.Lang.Object
	{
		readonly FragmentStore store;

		internal FragmentManager(FragmentStore store)
		{
			this.store = store;
		}

		public int BackStackEntryCount { get { return store.BackStackEntryCount; } }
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
}
