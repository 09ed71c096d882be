// Part of the stand-in of Mono.Android (views): adapters (BaseAdapter, ArrayAdapter, filters) and
// the views that ask them for rows (AdapterView, AbsListView, ListView, AutoCompleteTextView).
// A list builds a row view for every item (up to MaxRows) on the main looper's next turn after its
// adapter is set or changes; the rows are its children, so the console can read them and tap row N.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	/// <summary>
	/// Imitates Android's adapters and adapter views: a list watches its BaseAdapter's Changed
	/// event and folds changes into one posted rebuild. That rebuild makes every row at once as
	/// real children: headers, then items up to MaxRows (each may reuse the old row at the same
	/// place), then footers. Filters and auto-complete run synchronously, where Android works in
	/// the background.
	/// </summary>
	public interface IAdapter
	{
		int Count { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
		int GetItemViewType(int position);
		int ViewTypeCount { get; }
		bool HasStableIds { get; }
		bool IsEmpty { get; }
	}

	public interface IListAdapter : IAdapter
	{
		bool AreAllItemsEnabled();
		bool IsEnabled(int position);
	}

	public interface ISpinnerAdapter : IAdapter
	{
		View GetDropDownView(int position, View convertView, ViewGroup parent);
	}

	public interface IFilterable
	{
		Filter Filter { get; }
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
	{
		protected BaseAdapter() { }

		protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>Raised by NotifyDataSetChanged; the list views showing this adapter listen.</summary>
		internal event Action Changed;

		public abstract int Count { get; }

		public abstract Java.Lang.Object GetItem(int position);

		public abstract long GetItemId(int position);

		public abstract View GetView(int position, View convertView, ViewGroup parent);

		public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) { return GetView(position, convertView, parent); }

		public virtual int GetItemViewType(int position) { return 0; }

		public virtual int ViewTypeCount { get { return 1; } }

		public virtual bool HasStableIds { get { return false; } }

		public virtual bool IsEmpty { get { return Count == 0; } }

		public virtual bool AreAllItemsEnabled() { return true; }

		public virtual bool IsEnabled(int position) { return true; }

		public virtual void NotifyDataSetChanged()
		{
			var changed = Changed;
			if (changed != null)
				changed();
		}
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		protected BaseAdapter() { }

		protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public abstract T this[int position] { get; }

		public override Java.Lang.Object GetItem(int position) { return ArrayAdapter.ToJava(this[position]); }
	}

	public abstract class ArrayAdapter : BaseAdapter, IFilterable
	{
		readonly Context _context;
		readonly int _resource;
		readonly int _fieldId;

		protected ArrayAdapter(Context context, int resource, int textViewResourceId)
		{
			_context = context;
			_resource = resource;
			_fieldId = textViewResourceId;
		}

		protected ArrayAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Context Context { get { return _context; } }

		internal abstract object ItemAt(int position);

		internal static Java.Lang.Object ToJava(object item)
		{
			if (item == null)
				return null;
			var o = item as Java.Lang.Object;
			if (o != null)
				return o;
			return new Java.Lang.String(item.ToString());
		}

		public override Java.Lang.Object GetItem(int position) { return ToJava(ItemAt(position)); }

		public override long GetItemId(int position) { return position; }

		/// <summary>Inflates the row layout (unless recycled) and shows the item's text in its text view.</summary>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = convertView ?? LayoutInflater.From(_context).Inflate(_resource, parent, false);
			var text = (_fieldId == 0 ? view : view.FindViewById(_fieldId)) as TextView;
			if (text == null)
				throw new InvalidOperationException("ArrayAdapter requires the resource ID to be a TextView");
			var item = ItemAt(position);
			text.Text = item == null ? "" : item.ToString();
			return view;
		}

		/// <summary>
		/// This is null here, whereas Android's ArrayAdapter supplies a filter that keeps the items
		/// whose text, or one of its words, starts with the constraint.
		/// </summary>
		public virtual Filter Filter { get { return null; } }

		public abstract void Clear();
	}

	public class ArrayAdapter<T> : ArrayAdapter
	{
		readonly List<T> _items;

		public ArrayAdapter(Context context, int textViewResourceId) : this(context, textViewResourceId, 0, new List<T>()) { }

		public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : this(context, textViewResourceId, 0, objects) { }

		public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : this(context, textViewResourceId, 0, objects) { }

		public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects) : this(context, resource, textViewResourceId, (IList<T>)objects) { }

		public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId)
		{
			// Like Android's, the adapter works on a copy of an array but on the given list itself.
			_items = objects as List<T> ?? new List<T>(objects ?? new T[0]);
		}

		protected ArrayAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _items = new List<T>(); }

		public override int Count { get { return _items.Count; } }

		internal override object ItemAt(int position) { return _items[position]; }

		public new T GetItem(int position) { return _items[position]; }

		public void Add(T item)
		{
			_items.Add(item);
			NotifyDataSetChanged();
		}

		public void Insert(T item, int index)
		{
			_items.Insert(index, item);
			NotifyDataSetChanged();
		}

		public void Remove(T item)
		{
			_items.Remove(item);
			NotifyDataSetChanged();
		}

		public override void Clear()
		{
			_items.Clear();
			NotifyDataSetChanged();
		}
	}

	public abstract class Filter : Java.Lang.Object
	{
		public class FilterResults : Java.Lang.Object
		{
			public int Count { get; set; }

			public Java.Lang.Object Values { get; set; }
		}

		protected Filter() { }

		protected Filter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		protected abstract FilterResults PerformFiltering(Java.Lang.ICharSequence constraint);

		protected abstract void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results);

		/// <summary>Filters now and publishes the results on the main looper.</summary>
		public void InvokeFilter(Java.Lang.ICharSequence constraint)
		{
			// Filtering runs on the caller's thread before this returns; Android's Filter.filter
			// runs PerformFiltering on a worker thread and returns at once.
			var results = PerformFiltering(constraint);
			Action publish = () => PublishResults(constraint, results);
			if (Looper.MyLooper() == Looper.MainLooper)
				publish();
			else
				new Handler(Looper.MainLooper).Post(publish);
		}

		public void InvokeFilter(string constraint) { InvokeFilter(constraint == null ? null : new Java.Lang.String(constraint)); }
	}

	public enum ScrollState
	{
		Idle = 0,
		TouchScroll = 1,
		Fling = 2
	}

	public abstract class AdapterView : ViewGroup
	{
		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
			{
				Parent = parent;
				View = view;
				Position = position;
				Id = id;
			}

			public AdapterView Parent { get; private set; }

			public View View { get; private set; }

			public int Position { get; private set; }

			public long Id { get; private set; }
		}

		/// <summary>The most rows a list builds.</summary>
		public const int MaxRows = 500;

		View _emptyView;

		protected AdapterView(Context context) : base(context) { }

		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

		protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>The adapter, whatever its type.</summary>
		public abstract IAdapter RawAdapter { get; }

		public event EventHandler<ItemClickEventArgs> ItemClick;

		public virtual bool PerformItemClick(View view, int position, long id)
		{
			var click = ItemClick;
			if (click == null)
				return false;
			click(this, new ItemClickEventArgs(this, view, position, id));
			return true;
		}

		public View EmptyView
		{
			get { return _emptyView; }
			set
			{
				_emptyView = value;
				UpdateEmptyView();
			}
		}

		void UpdateEmptyView()
		{
			var adapter = RawAdapter;
			bool empty = adapter == null || adapter.IsEmpty;
			if (_emptyView != null)
				_emptyView.Visibility = empty ? ViewStates.Visible : ViewStates.Gone;
		}

		public int Count { get { return RawAdapter == null ? 0 : RawAdapter.Count; } }

		/// <summary>
		/// Every built row counts as visible: the first is always 0 and the last is the last child,
		/// with no scrolling, unlike Android.
		/// </summary>
		public int FirstVisiblePosition { get { return 0; } }

		public int LastVisiblePosition { get { return ChildCount - 1; } }

		public virtual int SelectedItemPosition { get; protected set; } = -1;

		/// <summary>
		/// This only records the position, and nothing scrolls, unlike Android.
		/// </summary>
		public virtual void SetSelection(int position) { SelectedItemPosition = position; }

		public long GetItemIdAtPosition(int position)
		{
			var adapter = RawAdapter;
			int index = position - HeaderCount;
			return adapter == null || index < 0 || index >= adapter.Count ? -1 : adapter.GetItemId(index);
		}

		/// <summary>The position of the row that holds the view (it may be inside the row), or -1.</summary>
		public int GetPositionForView(View view)
		{
			for (View v = view; v != null; v = v.Parent as View)
				if (v.Parent == this)
					return IndexOfChild(v);
			return -1;
		}

		internal virtual int HeaderCount { get { return 0; } }

		internal virtual IList<View> Headers { get { return new View[0]; } }

		internal virtual IList<View> Footers { get { return new View[0]; } }

		BaseAdapter _watched;

		internal void Watch(IAdapter adapter)
		{
			if (_watched != null)
				_watched.Changed -= OnDataChanged;
			_watched = adapter as BaseAdapter;
			if (_watched != null)
				_watched.Changed += OnDataChanged;
			OnDataChanged();
		}

		bool _refreshPending;

		/// <summary>Builds the rows on the next turn of the main looper, as a device does at its next layout.</summary>
		internal void OnDataChanged()
		{
			if (Looper.MainLooper == null)
			{
				RefreshRows();
				return;
			}
			lock (this)
			{
				if (_refreshPending)
					return;
				_refreshPending = true;
			}
			Post(() =>
			{
				lock (this)
					_refreshPending = false;
				RefreshRows();
			});
		}

		/// <summary>Builds the rows again from the adapter (headers, one view per item, footers).</summary>
		internal virtual void RefreshRows()
		{
			var old = Children;
			base.RemoveAllViews();
			foreach (var header in Headers)
				AddRow(header);
			var adapter = RawAdapter;
			if (adapter != null)
			{
				// Android makes rows only for the visible part, but here every item up to MaxRows
				// is built, so a 600-item adapter gets rows for items 0 to 499.
				int count = Math.Min(adapter.Count, MaxRows);
				for (int i = 0; i < count; i++)
				{
					// Offer the old row of the same place for reuse, as a recycling list would.
					View convert = i + HeaderCount < old.Count ? old[i + HeaderCount] : null;
					if (convert != null && (convert.Parent != null || Headers.Contains(convert) || Footers.Contains(convert)))
						convert = null;
					if (convert != null && adapter.ViewTypeCount > 1)
						convert = null;
					var row = adapter.GetView(i, convert, this);
					if (row != null)
						AddRow(row);
				}
			}
			foreach (var footer in Footers)
				AddRow(footer);
			UpdateEmptyView();
		}

		void AddRow(View row)
		{
			var parent = row.Parent as ViewGroup;
			if (parent != null)
				parent.RemoveView(row);
			base.AddView(row, -1, row.LayoutParameters ?? new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent));
		}

		/// <summary>Taps row N (counting headers as Android does): the row's own click if it has one, else ItemClick.</summary>
		public bool TapRow(int position)
		{
			var row = GetChildAt(position);
			if (row == null)
				return false;
			if (row.HasOnClickListeners)
				return row.PerformClick();
			return PerformItemClick(row, position, GetItemIdAtPosition(position));
		}
	}

	public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
	{
		protected AdapterView(Context context) : base(context) { }

		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

		protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public abstract T Adapter { get; set; }

		public override IAdapter RawAdapter { get { return Adapter; } }
	}

	public abstract class AbsListView : AdapterView<IListAdapter>
	{
		public interface IOnScrollListener
		{
			void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);
			void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
		}

		IListAdapter _adapter;
		IOnScrollListener _scrollListener;

		protected AbsListView(Context context) : base(context) { }

		protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

		protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public override IListAdapter Adapter
		{
			get { return _adapter; }
			set
			{
				_adapter = value;
				Watch(value);
			}
		}

		public void SetOnScrollListener(IOnScrollListener l) { _scrollListener = l; }

		/// <summary>Fills the rows from the adapter; runs when the adapter is set or its data changes.</summary>
		protected virtual void LayoutChildren() { base.RefreshRows(); }

		internal override void RefreshRows()
		{
			LayoutChildren();
			if (_scrollListener != null)
				_scrollListener.OnScroll(this, FirstVisiblePosition, ChildCount, ChildCount);
		}
	}

	public class ListView : AbsListView
	{
		readonly List<View> _headers = new List<View>();
		readonly List<View> _footers = new List<View>();

		public ListView(Context context) : base(context) { }

		public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		public ListView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

		protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		internal override int HeaderCount { get { return _headers.Count; } }

		internal override IList<View> Headers { get { return _headers; } }

		internal override IList<View> Footers { get { return _footers; } }

		public int HeaderViewsCount { get { return _headers.Count; } }

		public int FooterViewsCount { get { return _footers.Count; } }

		/// <summary>
		/// The y offset is ignored.
		/// </summary>
		public void SetSelectionFromTop(int position, int y) { SetSelection(position); }
	}

	public class AutoCompleteTextView : EditText
	{
		IListAdapter _adapter;
		ListView _dropDown;

		public AutoCompleteTextView(Context context) : base(context) { }

		public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

		protected AutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

		public IListAdapter Adapter
		{
			get { return _adapter; }
			set { _adapter = value; }
		}

		public int Threshold { get; set; } = 2;

		/// <summary>Whether the suggestions are showing (after filtering, until one is picked or dismissed).</summary>
		public bool IsPopupShowing { get; private set; }

		public void DismissDropDown() { IsPopupShowing = false; }

		public void ShowDropDown() { IsPopupShowing = true; }

		public bool EnoughToFilter() { return Length() >= Threshold; }

		internal override void OnTextChanged(string text, string old)
		{
			base.OnTextChanged(text, old);
			if (_adapter == null)
				return;
			if (EnoughToFilter())
				PerformFiltering(new Java.Lang.String(text), 0);
			else
				DismissDropDown();
		}

		/// <summary>Runs the adapter's filter on the text; the suggestions then show.</summary>
		protected virtual void PerformFiltering(Java.Lang.ICharSequence text, int keyCode)
		{
			var filterable = _adapter as IFilterable;
			if (filterable != null && filterable.Filter != null)
				filterable.Filter.InvokeFilter(text);
			// The list shows even while the filter may still be publishing, or when it found
			// nothing; Android shows the list only when there are results.
			ShowDropDown();
		}

		/// <summary>The drop-down list, the parent the adapter is given for the suggestion rows.</summary>
		ListView DropDown { get { return _dropDown ?? (_dropDown = new ListView(Context)); } }

		/// <summary>The suggestion rows the adapter gives now.</summary>
		public IList<View> SuggestionRows
		{
			get
			{
				var rows = new List<View>();
				if (_adapter == null)
					return rows;
				int count = Math.Min(_adapter.Count, AdapterView.MaxRows);
				for (int i = 0; i < count; i++)
					rows.Add(_adapter.GetView(i, null, DropDown));
				return rows;
			}
		}

		/// <summary>Picks suggestion N as a tap on the drop-down would.</summary>
		public bool PickSuggestion(int position)
		{
			if (_adapter == null || position < 0 || position >= _adapter.Count)
				return false;
			var row = _adapter.GetView(position, null, DropDown);
			// The field's text is left as it is and the event's parent is null, whereas Android
			// first replaces the text with the picked item's converted text and passes its
			// drop-down list.
			DismissDropDown();
			var click = ItemClick;
			if (click != null)
				click(this, new AdapterView.ItemClickEventArgs(null, row, position, _adapter.GetItemId(position)));
			return true;
		}
	}
}
