// Part of the stand-in of Mono.Android (views): Android.Views.View, the base of every view object
// the host builds from the app's layouts. It keeps its state (id, tag, visibility, listeners,
// bounds) in fields; nothing is drawn on a screen.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
	/// <summary>
	/// A view keeps its state in fields and reaches its tree through parent links. Posted work and
	/// layout passes run on the main looper's handler, and ViewGroup extends the id and tag
	/// searches to children.
	/// </summary>
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8
	}

	public enum LayerType
	{
		None = 0,
		Software = 1,
		Hardware = 2
	}

	public interface IViewParent
	{
		IViewParent Parent { get; }
		void RequestLayout();
		void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
	}

	public partial class View : Java.Lang.Object, Drawable.ICallback
	{
		public interface IOnClickListener
		{
			void OnClick(View v);
		}

		public interface IOnTouchListener
		{
			bool OnTouch(View v, MotionEvent e);
		}

		public static class MeasureSpec
		{
			const int ModeMask = 3 << 30;

			public static int MakeMeasureSpec(int size, MeasureSpecMode mode)
			{
				return (size & ~ModeMask) | ((int)mode & ModeMask);
			}

			public static int GetSize(int measureSpec) { return measureSpec & ~ModeMask; }
		}

		Context _context;
		ViewStates _visibility = ViewStates.Visible;
		bool _enabled = true;
		Java.Lang.Object _tag;
		Dictionary<int, Java.Lang.Object> _keyedTags;
		IOnClickListener _clickListener;
		IOnTouchListener _touchListener;
		internal ViewTreeObserver _treeObserver;
		bool _focused;
		int _left, _top, _right, _bottom;

		public View(Context context) { _context = context; Id = -1; }

		public View(Context context, IAttributeSet attrs) : this(context) { Attributes = attrs; }

		public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }

		public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }

		protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Id = -1; }

		/// <summary>The attributes this view was inflated with (null when built in code).</summary>
		public IAttributeSet Attributes { get; private set; }

		public Context Context { get { return _context; } internal set { _context = value; } }

		public Resources Resources { get { return _context != null ? _context.Resources : null; } }

		public virtual int Id { get; set; }

		public virtual Java.Lang.Object Tag { get { return _tag; } set { _tag = value; } }

		public virtual Java.Lang.Object GetTag(int key)
		{
			Java.Lang.Object o = null;
			if (_keyedTags != null)
				_keyedTags.TryGetValue(key, out o);
			return o;
		}

		public virtual void SetTag(int key, Java.Lang.Object tag)
		{
			if (_keyedTags == null)
				_keyedTags = new Dictionary<int, Java.Lang.Object>();
			_keyedTags[key] = tag;
		}

		#region State

		public virtual ViewStates Visibility { get { return _visibility; } set { _visibility = value; } }

		public virtual bool Enabled { get { return _enabled; } set { _enabled = value; } }

		public virtual bool Clickable { get; set; }

		public virtual bool Focusable { get; set; }

		public virtual bool FocusableInTouchMode { get; set; }

		public virtual bool Activated { get; set; }

		public virtual bool Selected { get; set; }

		public virtual bool Pressed { get; set; }

		public virtual bool DrawingCacheEnabled { get; set; }

		/// <summary>
		/// Unlike Android, which gives false when the top of the tree is not attached to a window,
		/// a detached tree of visible views counts as shown here.
		/// </summary>
		public virtual bool IsShown
		{
			get
			{
				for (View v = this; v != null; v = v.Parent as View)
					if (v.Visibility != ViewStates.Visible)
						return false;
				return true;
			}
		}

		public virtual float Alpha { get; set; } = 1f;

		public virtual float TranslationX { get; set; }

		public virtual float TranslationY { get; set; }

		#endregion

		#region Tree

		public IViewParent Parent { get; internal set; }

		public View RootView
		{
			get
			{
				View v = this;
				while (v.Parent is View)
					v = (View)v.Parent;
				return v;
			}
		}

		public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }

		public View FindViewById(int id)
		{
			return FindViewTraversal(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return FindViewTraversal(id) as T;
		}

		internal virtual View FindViewTraversal(int id)
		{
			return id == Id ? this : null;
		}

		public View FindViewWithTag(Java.Lang.Object tag)
		{
			return FindViewWithTagTraversal(tag);
		}

		internal virtual View FindViewWithTagTraversal(Java.Lang.Object tag)
		{
			return tag != null && Equals(tag, Tag) ? this : null;
		}

		public ViewTreeObserver ViewTreeObserver
		{
			get
			{
				if (Parent is View)
					return RootView.ViewTreeObserver;
				return _treeObserver ?? (_treeObserver = new ViewTreeObserver(this));
			}
		}

		static readonly HashSet<View> _pendingTraversals = new HashSet<View>();

		/// <summary>
		/// Lays the tree of this view out on the next turn of the main looper (every view gets its
		/// parent's size; a root without a size gets the display's) and then tells the tree's global
		/// layout listeners, as a device does after a view tree changes.
		/// </summary>
		internal void ScheduleTraversal()
		{
			if (Looper.MainLooper == null)
				return;
			var root = RootView;
			lock (_pendingTraversals)
				if (!_pendingTraversals.Add(root))
					return;
			MainHandler.Post(() =>
			{
				var top = root.RootView;
				lock (_pendingTraversals)
				{
					// One pass serves every pending root that is now part of the same tree.
					if (!_pendingTraversals.Remove(root))
						return;
					_pendingTraversals.RemoveWhere(v => v.RootView == top);
				}
				var display = WindowManager.MainDisplay;
				top.Layout(0, 0, top.Width > 0 ? top.Width : display.Width, top.Height > 0 ? top.Height : display.Height);
				top.ViewTreeObserver.DispatchOnGlobalLayout();
			});
		}

		public static View Inflate(Context context, int resource, ViewGroup root)
		{
			return LayoutInflater.From(context).Inflate(resource, root);
		}

		protected virtual void OnFinishInflate() { }

		internal void FinishInflate() { OnFinishInflate(); }

		protected virtual void OnAttachedToWindow() { }

		protected virtual void OnDetachedFromWindow() { }

		internal void DispatchDetached()
		{
			var group = this as ViewGroup;
			if (group != null)
				for (int i = 0; i < group.ChildCount; i++)
					group.GetChildAt(i).DispatchDetached();
			OnDetachedFromWindow();
		}

		public IBinder WindowToken { get { return null; } }

		public IBinder ApplicationWindowToken { get { return null; } }

		#endregion

		#region Listeners and events

		public event EventHandler Click;

		public void SetOnClickListener(IOnClickListener l)
		{
			_clickListener = l;
			if (l != null)
				Clickable = true;
		}

		/// <summary>Set by RegisterForContextMenu: adds the view's context menu items (a long press makes the menu).</summary>
		internal Action<IContextMenu, View> ContextMenuListener;

		/// <summary>True when a click listener or a Click handler is set.</summary>
		public bool HasOnClickListeners { get { return _clickListener != null || Click != null; } }

		public virtual bool PerformClick()
		{
			bool handled = false;
			if (_clickListener != null)
			{
				_clickListener.OnClick(this);
				handled = true;
			}
			var click = Click;
			if (click != null)
			{
				click(this, EventArgs.Empty);
				handled = true;
			}
			return handled;
		}

		/// <summary>
		/// Only an Up event acts, and it clicks at once; there is no pressed state, long press or
		/// posted click as in Android.
		/// </summary>
		public virtual bool OnTouchEvent(MotionEvent e)
		{
			if (e != null && e.ActionMasked == MotionEventActions.Up && Enabled && (Clickable || HasOnClickListeners))
				return PerformClick();
			return Clickable;
		}

		public virtual bool IsFocused { get { return _focused; } }

		/// <summary>
		/// Only this view's own focus counts here, while Android also gives true when a descendant
		/// holds focus.
		/// </summary>
		public virtual bool HasFocus { get { return _focused; } }

		/// <summary>
		/// Unlike Android, this never checks whether the view is focusable, visible or enabled; it
		/// always takes focus from the current holder and gives true.
		/// </summary>
		public virtual bool RequestFocus()
		{
			var root = RootView;
			var old = FindFocused(root);
			if (old == this)
				return true;
			if (old != null)
				old.SetFocus(false);
			SetFocus(true);
			return true;
		}

		public bool RequestFocusFromTouch() { return RequestFocus(); }

		public View FindFocus() { return FindFocused(this); }

		static View FindFocused(View v)
		{
			if (v._focused)
				return v;
			var group = v as ViewGroup;
			if (group != null)
				for (int i = 0; i < group.ChildCount; i++)
				{
					var f = FindFocused(group.GetChildAt(i));
					if (f != null)
						return f;
				}
			return null;
		}

		void SetFocus(bool focused) { _focused = focused; }

		#endregion

		#region Posting (runs on the host's main looper)

		static Handler _mainHandler;

		/// <summary>The handler of the host's main looper (the views' UI thread).</summary>
		static Handler MainHandler
		{
			get
			{
				if (_mainHandler == null || _mainHandler.Looper != Looper.MainLooper)
					_mainHandler = new Handler(Looper.MainLooper);
				return _mainHandler;
			}
		}

		public bool Post(Action action) { return MainHandler.Post(action); }

		public bool PostDelayed(Action action, long delayMillis) { return MainHandler.PostDelayed(action, delayMillis); }

		public bool Post(Java.Lang.IRunnable action) { return MainHandler.Post(action); }

		public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis) { return MainHandler.PostDelayed(action, delayMillis); }

		public bool RemoveCallbacks(Action action)
		{
			MainHandler.RemoveCallbacks(action);
			return true;
		}

		public bool RemoveCallbacks(Java.Lang.IRunnable action)
		{
			MainHandler.RemoveCallbacks(action);
			return true;
		}

		#endregion

		#region Geometry, layout and drawing

		public int Left { get { return _left; } }

		public int Top { get { return _top; } }

		public int Right { get { return _right; } }

		public int Bottom { get { return _bottom; } }

		public int Width { get { return _right - _left; } }

		public int Height { get { return _bottom - _top; } }

		public int MeasuredWidth { get; private set; }

		public int MeasuredHeight { get; private set; }

		public int PaddingLeft { get; private set; }

		public int PaddingTop { get; private set; }

		public int PaddingRight { get; private set; }

		public int PaddingBottom { get; private set; }

		public virtual void SetPadding(int left, int top, int right, int bottom)
		{
			PaddingLeft = left;
			PaddingTop = top;
			PaddingRight = right;
			PaddingBottom = bottom;
		}

		public void Measure(int widthMeasureSpec, int heightMeasureSpec)
		{
			OnMeasure(widthMeasureSpec, heightMeasureSpec);
		}

		/// <summary>
		/// The spec's size is used in every mode, while Android's default gives the suggested
		/// minimum size for an unspecified spec.
		/// </summary>
		protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
		}

		protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
		{
			MeasuredWidth = measuredWidth;
			MeasuredHeight = measuredHeight;
		}

		public void Layout(int l, int t, int r, int b)
		{
			bool changed = SetFrame(l, t, r, b);
			OnLayout(changed, l, t, r, b);
		}

		protected virtual bool SetFrame(int left, int top, int right, int bottom)
		{
			if (left == _left && top == _top && right == _right && bottom == _bottom)
				return false;
			int oldW = Width, oldH = Height;
			_left = left;
			_top = top;
			_right = right;
			_bottom = bottom;
			if (oldW != Width || oldH != Height)
				OnSizeChanged(Width, Height, oldW, oldH);
			return true;
		}

		protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }

		protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }

		/// <summary>
		/// Unlike Android, asking for a layout or a redraw schedules nothing; layout passes come
		/// only from ScheduleTraversal.
		/// </summary>
		public virtual void RequestLayout() { }

		public virtual void Invalidate() { }

		/// <summary>
		/// This gives the root view's bounds instead of the window's visible area, which Android
		/// reports.
		/// </summary>
		public virtual void GetWindowVisibleDisplayFrame(Rect outRect)
		{
			var root = RootView;
			outRect.Set(0, 0, root.Width, root.Height);
		}

		public virtual void Draw(Canvas canvas)
		{
			if (Background != null)
				Background.Draw(canvas);
			OnDraw(canvas);
		}

		protected virtual void OnDraw(Canvas canvas) { }

		/// <summary>
		/// Ignored, as is the paint in SetLayerType, which only records the type.
		/// </summary>
		public virtual void SetWillNotDraw(bool willNotDraw) { }

		public virtual void SetLayerType(LayerType layerType, Paint paint) { LayerType = layerType; }

		public LayerType LayerType { get; private set; }

		public virtual Drawable Background { get; set; }

		public virtual void SetBackgroundColor(Color color) { Background = new ColorDrawable(color); }

		public virtual void SetBackgroundResource(int resid)
		{
			Background = resid != 0 ? AppResources.GetDrawable(Context, resid) : null;
		}

		public void SetBackgroundDrawable(Drawable d) { Background = d; }

		public virtual void InvalidateDrawable(Drawable drawable) { Invalidate(); }

		/// <summary>Runs the drawable's step at the given uptime on the main looper.</summary>
		public virtual void ScheduleDrawable(Drawable who, Java.Lang.IRunnable what, long when)
		{
			MainHandler.PostDelayed(what, Math.Max(0, when - SystemClock.UptimeMillis()));
		}

		public virtual void UnscheduleDrawable(Drawable who, Java.Lang.IRunnable what)
		{
			MainHandler.RemoveCallbacks(what);
		}

		#endregion

		#region Animation

		public Android.Views.Animations.Animation Animation { get; private set; }

		public void StartAnimation(Android.Views.Animations.Animation animation)
		{
			Animation = animation;
			if (animation != null)
				animation.RunOn(this);
		}

		public void ClearAnimation()
		{
			Animation = null;
		}

		ViewPropertyAnimator _animator;

		public ViewPropertyAnimator Animate()
		{
			return _animator ?? (_animator = new ViewPropertyAnimator(this));
		}

		#endregion

		public override string ToString()
		{
			return GetType().Name + "{" + ViewDebug.IdName(Id) + "}";
		}
	}
}
