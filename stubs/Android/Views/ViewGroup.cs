// Part of the stand-in of Mono.Android (views): Android.Views.ViewGroup, a view holding child views
// in order; FindViewById and FindViewWithTag search the children.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	/// <summary>
	/// Children sit in a locked list. AddView adapts the child's layout parameters, links the
	/// child, merges its tree observer into the tree's observer and schedules a layout pass.
	/// Removing a child unlinks it and dispatches detachment down its subtree.
	/// </summary>
	public enum DescendantFocusability
	{
		BeforeDescendants = 0x20000,
		AfterDescendants = 0x40000,
		BlockDescendants = 0x60000
	}

	public class ViewGroup : View, IViewParent
	{
		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int FillParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height) { Width = width; Height = height; }

			public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }

			public int Width { get; set; }

			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height) { }

			public MarginLayoutParams(LayoutParams source) : base(source)
			{
				var margins = source as MarginLayoutParams;
				if (margins != null)
					SetMargins(margins.LeftMargin, margins.TopMargin, margins.RightMargin, margins.BottomMargin);
			}

			public int LeftMargin { get; set; }

			public int TopMargin { get; set; }

			public int RightMargin { get; set; }

			public int BottomMargin { get; set; }

			public void SetMargins(int left, int top, int right, int bottom)
			{
				LeftMargin = left;
				TopMargin = top;
				RightMargin = right;
				BottomMargin = bottom;
			}
		}

		readonly List<View> _children = new List<View>();

		public ViewGroup(Context context) : base(context) { }

		public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

		protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		IViewParent IViewParent.Parent { get { return Parent; } }

		public int ChildCount { get { lock (_children) return _children.Count; } }

		public View GetChildAt(int index)
		{
			lock (_children)
				return index >= 0 && index < _children.Count ? _children[index] : null;
		}

		public int IndexOfChild(View child)
		{
			lock (_children)
				return _children.IndexOf(child);
		}

		/// <summary>
		/// Starts at 0, which is none of the named values, where Android starts at
		/// BeforeDescendants.
		/// </summary>
		public DescendantFocusability DescendantFocusability { get; set; }

		public virtual void AddView(View child) { AddView(child, -1); }

		public virtual void AddView(View child, int index)
		{
			AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
		}

		public virtual void AddView(View child, LayoutParams lp) { AddView(child, -1, lp); }

		public virtual void AddView(View child, int width, int height) { AddView(child, -1, new LayoutParams(width, height)); }

		public virtual void AddView(View child, int index, LayoutParams lp)
		{
			if (child == null)
				throw new ArgumentNullException("child");
			if (child.Parent != null)
				throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
			child.LayoutParameters = lp = AdaptLayoutParams(lp);
			child.Parent = this;
			if (child._treeObserver != null)
			{
				ViewTreeObserver.MergeFrom(child._treeObserver);
				child._treeObserver = null;
			}
			lock (_children)
			{
				// An index past the end appends the child, where Android throws.
				if (index < 0 || index > _children.Count)
					_children.Add(child);
				else
					_children.Insert(index, child);
			}
			RequestLayout();
			ScheduleTraversal();
		}

		protected virtual LayoutParams GenerateDefaultLayoutParams()
		{
			return new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
		}

		/// <summary>Whether the parameters are of the kind this layout keeps (else AddView converts them).</summary>
		protected virtual bool CheckLayoutParams(LayoutParams p) { return p != null; }

		protected virtual LayoutParams GenerateLayoutParams(LayoutParams p) { return p; }

		/// <summary>The parameters as the kind this layout keeps.</summary>
		internal LayoutParams AdaptLayoutParams(LayoutParams p)
		{
			return CheckLayoutParams(p) ? p : GenerateLayoutParams(p ?? GenerateDefaultLayoutParams());
		}

		public virtual void RemoveView(View child)
		{
			bool removed;
			lock (_children)
				removed = _children.Remove(child);
			if (removed)
				Detach(child);
		}

		public virtual void RemoveAllViews()
		{
			View[] old;
			lock (_children)
			{
				old = _children.ToArray();
				_children.Clear();
			}
			foreach (var child in old)
				Detach(child);
		}

		static void Detach(View child)
		{
			child.Parent = null;
			child.DispatchDetached();
		}

		/// <summary>The children in order (a copy).</summary>
		public IList<View> Children
		{
			get { lock (_children) return _children.ToArray(); }
		}

		internal override View FindViewTraversal(int id)
		{
			if (id == Id)
				return this;
			foreach (var child in Children)
			{
				var v = child.FindViewTraversal(id);
				if (v != null)
					return v;
			}
			return null;
		}

		internal override View FindViewWithTagTraversal(Java.Lang.Object tag)
		{
			var v = base.FindViewWithTagTraversal(tag);
			if (v != null)
				return v;
			foreach (var child in Children)
			{
				v = child.FindViewWithTagTraversal(tag);
				if (v != null)
					return v;
			}
			return null;
		}

		/// <summary>
		/// Empty, unlike Android, which records the flag and passes it up to the parent.
		/// </summary>
		public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { }

		/// <summary>Each child at the top left, measured within this group's size.</summary>
		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			// Android leaves this to each layout subclass; here padding, margins and gravity are
			// ignored.
			foreach (var child in Children)
			{
				child.Measure(MeasureSpec.MakeMeasureSpec(r - l, MeasureSpecMode.AtMost), MeasureSpec.MakeMeasureSpec(b - t, MeasureSpecMode.AtMost));
				child.Layout(0, 0, child.MeasuredWidth, child.MeasuredHeight);
			}
		}

		public override void Draw(Android.Graphics.Canvas canvas)
		{
			base.Draw(canvas);
			foreach (var child in Children)
				if (child.Visibility == ViewStates.Visible)
					child.Draw(canvas);
		}
	}
}
