// Part of the stand-in of Mono.Android (views), its Android support library v7 part: Android.Support.V7.Widget:
// RecyclerView, which asks its adapter for a view holder per item and binds it (the item views
// are its children, so the console can read and tap them), LinearLayoutManager and SwitchCompat.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
	public class RecyclerView : ViewGroup
	{
		public abstract class Adapter : Java.Lang.Object
		{
			internal event Action Changed;

			protected Adapter() { }

			protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

			public abstract int ItemCount { get; }

			public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

			public abstract void OnBindViewHolder(ViewHolder holder, int position);

			public virtual int GetItemViewType(int position) { return 0; }

			public virtual long GetItemId(int position) { return -1; }

			public bool HasStableIds { get; set; }

			public void NotifyDataSetChanged() { Changed?.Invoke(); }
		}

		public abstract class ViewHolder : Java.Lang.Object
		{
			protected ViewHolder(View itemView)
			{
				if (itemView == null)
					throw new ArgumentException("itemView may not be null");
				ItemView = itemView;
				Position = -1;
			}

			protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Position = -1; }

			public View ItemView { get; private set; }

			public int Position { get; internal set; }

			public int AdapterPosition { get { return Position; } }

			public int LayoutPosition { get { return Position; } }

			public int ItemViewType { get; internal set; }

			public long ItemId { get; internal set; }
		}

		public abstract class LayoutManager : Java.Lang.Object
		{
			protected LayoutManager() { }

			protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		}

		/// <summary>The most items a recycler view binds.</summary>
		public const int MaxItems = 500;

		Adapter _adapter;
		readonly List<ViewHolder> _holders = new List<ViewHolder>();

		public RecyclerView(Context context) : base(context) { }

		public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

		protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		LayoutManager _layoutManager;

		/// <summary>
		/// The layout manager is only stored and never read, so orientation, reverse layout and
		/// stack from end have no effect. Android's RecyclerView lays out no items at all without a
		/// layout manager.
		/// </summary>
		public void SetLayoutManager(LayoutManager layout) { _layoutManager = layout; }

		public Adapter GetAdapter() { return _adapter; }

		public void SetAdapter(Adapter adapter)
		{
			if (_adapter != null)
				_adapter.Changed -= OnDataChanged;
			_adapter = adapter;
			if (adapter != null)
				adapter.Changed += OnDataChanged;
			OnDataChanged();
		}

		public bool HasFixedSize { get; private set; }

		public ViewHolder GetChildViewHolder(View child)
		{
			int index = IndexOfChild(child);
			return index >= 0 && index < _holders.Count ? _holders[index] : null;
		}

		bool _rebindPending;

		/// <summary>Binds the items on the next turn of the main looper, as a device does at its next layout.</summary>
		void OnDataChanged()
		{
			if (Looper.MainLooper == null)
			{
				Rebind();
				return;
			}
			lock (_holders)
			{
				if (_rebindPending)
					return;
				_rebindPending = true;
			}
			Post(() =>
			{
				lock (_holders)
					_rebindPending = false;
				Rebind();
			});
		}

		/// <summary>Binds every item again, reusing a holder of the same view type at the same place.</summary>
		void Rebind()
		{
			var old = new List<ViewHolder>(_holders);
			_holders.Clear();
			base.RemoveAllViews();
			if (_adapter == null)
				return;
			// Every item up to MaxItems is bound at once; for example, 800 items give 500
			// children. Android binds only the items that fit on screen and recycles holders while
			// scrolling.
			int count = Math.Min(_adapter.ItemCount, MaxItems);
			for (int i = 0; i < count; i++)
			{
				int type = _adapter.GetItemViewType(i);
				var holder = i < old.Count && old[i].ItemViewType == type ? old[i] : null;
				if (holder == null)
				{
					holder = _adapter.OnCreateViewHolder(this, type);
					holder.ItemViewType = type;
				}
				holder.Position = i;
				holder.ItemId = _adapter.GetItemId(i);
				_adapter.OnBindViewHolder(holder, i);
				_holders.Add(holder);
				var parent = holder.ItemView.Parent as ViewGroup;
				if (parent != null)
					parent.RemoveView(holder.ItemView);
				base.AddView(holder.ItemView, -1, holder.ItemView.LayoutParameters ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
			}
		}
	}

	public class LinearLayoutManager : RecyclerView.LayoutManager
	{
		public const int Horizontal = 0;
		public const int Vertical = 1;

		public LinearLayoutManager(Context context) : this(context, Vertical, false) { }

		public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
		{
			Orientation = orientation;
			ReverseLayout = reverseLayout;
		}

		public int Orientation { get; set; }

		public bool ReverseLayout { get; set; }

		public bool StackFromEnd { get; set; }
	}

	public class SwitchCompat : Android.Widget.CompoundButton
	{
		public SwitchCompat(Context context) : base(context) { }

		public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public SwitchCompat(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		protected SwitchCompat(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}
}
