// Part of the stand-in of Mono.Android (views): the smaller Android.Views types: flags, motion
// events, gesture detection, the window and its display, view stubs, surfaces, tree observers and
// the view property animator.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	/// <summary>
	/// Imitates the smaller Android.Views types in simplified form: single-pointer motion events,
	/// gesture and velocity tracking from only the events passed in, a window whose decor view
	/// holds the content frame on a fixed 480x800 display, and property animations applied in one
	/// step on a posted turn.
	/// </summary>
	[Flags]
	public enum GravityFlags
	{
		NoGravity = 0,
		Left = 3,
		Right = 5,
		Top = 48,
		Bottom = 80,
		CenterVertical = 16,
		CenterHorizontal = 1,
		Center = 17,
		Start = 8388611,
		End = 8388613,
		FillHorizontal = 7,
		FillVertical = 112,
		Fill = 119
	}

	public enum MeasureSpecMode
	{
		Unspecified = 0,
		Exactly = 1 << 30,
		AtMost = 2 << 30
	}

	[Flags]
	public enum SoftInput
	{
		StateUnspecified = 0,
		StateUnchanged = 1,
		StateHidden = 2,
		StateAlwaysHidden = 3,
		StateVisible = 4,
		StateAlwaysVisible = 5,
		AdjustUnspecified = 0,
		AdjustResize = 16,
		AdjustPan = 32,
		AdjustNothing = 48
	}

	[Flags]
	public enum ShowAsAction
	{
		Never = 0,
		IfRoom = 1,
		Always = 2,
		WithText = 4,
		CollapseActionView = 8
	}

	[Flags]
	public enum WindowManagerFlags
	{
		DimBehind = 2,
		NotFocusable = 8,
		KeepScreenOn = 128,
		Fullscreen = 1024
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
		Move = 2,
		Cancel = 3,
		Outside = 4,
		PointerDown = 5,
		PointerUp = 6,
		Mask = 255,
		PointerIndexMask = 65280,
		PointerIndexShift = 8
	}

	public abstract class InputEvent : Java.Lang.Object
	{
	}

	public sealed class MotionEvent : InputEvent
	{
		float _x, _y;

		MotionEvent() { }

		public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState)
		{
			return new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, _x = x, _y = y, RawX = x, RawY = y };
		}

		public static MotionEvent Obtain(MotionEvent other)
		{
			return new MotionEvent { DownTime = other.DownTime, EventTime = other.EventTime, Action = other.Action, _x = other._x, _y = other._y, RawX = other.RawX, RawY = other.RawY };
		}

		public MotionEventActions Action { get; set; }

		public MotionEventActions ActionMasked { get { return (MotionEventActions)((int)Action & (int)MotionEventActions.Mask); } }

		public int ActionIndex { get { return ((int)Action & (int)MotionEventActions.PointerIndexMask) >> 8; } }

		public long DownTime { get; private set; }

		public long EventTime { get; private set; }

		public float RawX { get; private set; }

		public float RawY { get; private set; }

		/// <summary>
		/// There is always one pointer here, and GetX(int) and GetY(int) ignore the index, whereas
		/// Android reports every touching pointer.
		/// </summary>
		public int PointerCount { get { return 1; } }

		public float GetX() { return _x; }

		public float GetY() { return _y; }

		public float GetX(int pointerIndex) { return _x; }

		public float GetY(int pointerIndex) { return _y; }

		public void Recycle() { }
	}

	[Flags]
	public enum MetaKeyStates
	{
		None = 0
	}

	public class GestureDetector : Java.Lang.Object
	{
		public interface IOnGestureListener
		{
			bool OnDown(MotionEvent e);
			bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
			void OnLongPress(MotionEvent e);
			bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
			void OnShowPress(MotionEvent e);
			bool OnSingleTapUp(MotionEvent e);
		}

		readonly IOnGestureListener _listener;
		MotionEvent _down;

		public GestureDetector(Context context, IOnGestureListener listener)
		{
			_listener = listener;
		}

		/// <summary>A down then an up is a single tap; a down then moves are scrolls.</summary>
		public bool OnTouchEvent(MotionEvent e)
		{
			switch (e.ActionMasked)
			{
				case MotionEventActions.Down:
					_down = MotionEvent.Obtain(e);
					return _listener.OnDown(e);
				case MotionEventActions.Move:
					if (_down == null)
						return false;
					// The distances here run from the down point to the current event, so they
					// grow through a drag; Android passes only the distance since the previous
					// OnScroll.
					return _listener.OnScroll(_down, e, _down.GetX() - e.GetX(), _down.GetY() - e.GetY());
				case MotionEventActions.Up:
					// Any down followed by an up counts as a tap here, even after a long drag, and
					// this stub never calls OnFling, OnLongPress or OnShowPress, unlike Android.
					bool handled = _down != null && _listener.OnSingleTapUp(e);
					_down = null;
					return handled;
				default:
					_down = null;
					return false;
			}
		}
	}

	public sealed class VelocityTracker : Java.Lang.Object
	{
		readonly List<MotionEvent> _moves = new List<MotionEvent>();

		VelocityTracker() { }

		public static VelocityTracker Obtain() { return new VelocityTracker(); }

		public void AddMovement(MotionEvent e) { _moves.Add(MotionEvent.Obtain(e)); }

		/// <summary>Velocity between the first and the last movement, in pixels per units milliseconds.</summary>
		public void ComputeCurrentVelocity(int units)
		{
			XVelocity = YVelocity = 0;
			if (_moves.Count < 2)
				return;
			var a = _moves[0];
			var b = _moves[_moves.Count - 1];
			long dt = b.EventTime - a.EventTime;
			if (dt <= 0)
				return;
			// Only the first and last recorded moves are used: 50 px over 100 ms with units 1000
			// gives 500. Android estimates from the recent samples instead.
			XVelocity = (b.RawX - a.RawX) * units / dt;
			YVelocity = (b.RawY - a.RawY) * units / dt;
		}

		public float XVelocity { get; private set; }

		public float YVelocity { get; private set; }
	}

	public class ViewConfiguration : Java.Lang.Object
	{
		ViewConfiguration() { }

		public static ViewConfiguration Get(Context context) { return new ViewConfiguration(); }

		/// <summary>
		/// This is a fixed 8 px whatever the context, whereas Android scales its slop by screen
		/// density.
		/// </summary>
		public int ScaledTouchSlop { get { return 8; } }
	}

	public class Display : Java.Lang.Object
	{
		public Display(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; private set; }

		public int Height { get; private set; }
	}

	public interface IWindowManager
	{
		Display DefaultDisplay { get; }
	}

	/// <summary>The window manager the host hands out; its display is 480x800.</summary>
	public class WindowManager : Java.Lang.Object, IWindowManager
	{
		public static readonly Display MainDisplay = new Display(480, 800);

		public Display DefaultDisplay { get { return MainDisplay; } }
	}

	public class WindowManagerLayoutParams : ViewGroup.LayoutParams
	{
		public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }

		public float DimAmount { get; set; }

		public WindowManagerFlags Flags { get; set; }

		public SoftInput SoftInputMode { get; set; }

		public GravityFlags Gravity { get; set; }
	}

	/// <summary>
	/// An activity's or dialog's window: a decor view (a FrameLayout) holding the content frame
	/// (id android:id/content) in which the content view is put.
	/// </summary>
	public class Window : Java.Lang.Object
	{
		readonly Context _context;
		Android.Widget.FrameLayout _decor;
		Android.Widget.FrameLayout _content;

		public Window(Context context)
		{
			_context = context;
			Attributes = new WindowManagerLayoutParams();
		}

		public Context Context { get { return _context; } }

		public WindowManagerLayoutParams Attributes { get; set; }

		public View DecorView
		{
			get
			{
				if (_decor == null)
				{
					_decor = new Android.Widget.FrameLayout(_context);
					_content = new Android.Widget.FrameLayout(_context);
					_content.Id = Android.Resource.Id.Content;
					_decor.AddView(_content);
					var display = WindowManager.MainDisplay;
					_decor.Layout(0, 0, display.Width, display.Height);
				}
				return _decor;
			}
		}

		/// <summary>The content frame (android:id/content).</summary>
		public ViewGroup ContentParent
		{
			get
			{
				var decor = DecorView;
				return _content;
			}
		}

		/// <summary>The view set with SetContentView, or null.</summary>
		public View ContentView { get { return ContentParent.ChildCount > 0 ? ContentParent.GetChildAt(0) : null; } }

		public void SetContentView(int layoutResID)
		{
			ContentParent.RemoveAllViews();
			LayoutInflater.From(_context).Inflate(layoutResID, ContentParent, true);
		}

		public void SetContentView(View view)
		{
			ContentParent.RemoveAllViews();
			if (view != null)
				ContentParent.AddView(view);
		}

		public View FindViewById(int id) { return DecorView.FindViewById(id); }

		public View CurrentFocus { get { return DecorView.FindFocus(); } }

		public void AddFlags(WindowManagerFlags flags) { Attributes.Flags |= flags; }

		public void SetSoftInputMode(SoftInput mode) { Attributes.SoftInputMode = mode; }

	}

	public sealed class ViewStub : View
	{
		public ViewStub(Context context) : base(context) { Visibility = ViewStates.Gone; }

		public ViewStub(Context context, IAttributeSet attrs) : base(context, attrs) { Visibility = ViewStates.Gone; }

		public int LayoutResource { get; set; }

		public int InflatedId { get; set; }

		/// <summary>Replaces this stub in its parent with the inflated layout, which keeps the stub's id unless an inflated id is set.</summary>
		public View Inflate()
		{
			var parent = Parent as ViewGroup;
			if (parent == null)
				throw new InvalidOperationException("ViewStub must have a non-null ViewGroup viewParent");
			if (LayoutResource == 0)
				throw new ArgumentException("ViewStub must have a valid layoutResource");
			var view = LayoutInflater.From(Context).Inflate(LayoutResource, parent, false);
			if (InflatedId != 0)
				view.Id = InflatedId;
			int index = parent.IndexOfChild(this);
			var lp = LayoutParameters;
			parent.RemoveView(this);
			parent.AddView(view, index, lp ?? view.LayoutParameters);
			return view;
		}
	}

	public interface ISurfaceHolderCallback
	{
		void SurfaceChanged(ISurfaceHolder holder, Format format, int width, int height);
		void SurfaceCreated(ISurfaceHolder holder);
		void SurfaceDestroyed(ISurfaceHolder holder);
	}

	public interface ISurfaceHolder
	{
		void AddCallback(ISurfaceHolderCallback callback);
		void RemoveCallback(ISurfaceHolderCallback callback);
		Canvas LockCanvas();
		void UnlockCanvasAndPost(Canvas canvas);
		void SetFormat(Format format);
	}

	public class SurfaceView : View
	{
		class Holder_ : Java.Lang.Object, ISurfaceHolder
		{
			readonly SurfaceView _owner;
			readonly List<ISurfaceHolderCallback> _callbacks = new List<ISurfaceHolderCallback>();

			public Holder_(SurfaceView owner) { _owner = owner; }

			public void AddCallback(ISurfaceHolderCallback callback) { _callbacks.Add(callback); }

			public void RemoveCallback(ISurfaceHolderCallback callback) { _callbacks.Remove(callback); }

			public Canvas LockCanvas()
			{
				// Each lock gives a fresh blank bitmap and posting it does nothing, so drawing
				// never shows; the stored callbacks are never called here, whereas Android reports
				// surface creation, changes and destruction to them.
				var bitmap = Bitmap.CreateBitmap(Math.Max(1, _owner.Width), Math.Max(1, _owner.Height), Bitmap.Config.Argb8888);
				return new Canvas(bitmap);
			}

			public void UnlockCanvasAndPost(Canvas canvas) { }

			public void SetFormat(Format format) { }
		}

		Holder_ _holder;

		public SurfaceView(Context context) : base(context) { }

		public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public SurfaceView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

		protected SurfaceView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public ISurfaceHolder Holder { get { return _holder ?? (_holder = new Holder_(this)); } }

		public void SetZOrderOnTop(bool onTop) { }
	}

	public sealed class ViewTreeObserver : Java.Lang.Object
	{
		public interface IOnGlobalLayoutListener
		{
			void OnGlobalLayout();
		}

		readonly List<IOnGlobalLayoutListener> _layoutListeners = new List<IOnGlobalLayoutListener>();
		readonly View _owner;

		internal ViewTreeObserver(View owner) { _owner = owner; }

		public bool IsAlive { get { return true; } }

		public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
		{
			lock (_layoutListeners)
				_layoutListeners.Add(listener);
			_owner.ScheduleTraversal();
		}

		/// <summary>Takes over the listeners of a tree that became part of this one.</summary>
		internal void MergeFrom(ViewTreeObserver other)
		{
			IOnGlobalLayoutListener[] listeners;
			lock (other._layoutListeners)
			{
				listeners = other._layoutListeners.ToArray();
				other._layoutListeners.Clear();
			}
			lock (_layoutListeners)
				_layoutListeners.AddRange(listeners);
		}

		public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener listener) { RemoveOnGlobalLayoutListener(listener); }

		public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
		{
			lock (_layoutListeners)
				_layoutListeners.Remove(listener);
		}

		/// <summary>Tells the global layout listeners that the tree was laid out (the host calls it after showing a screen).</summary>
		public void DispatchOnGlobalLayout()
		{
			IOnGlobalLayoutListener[] listeners;
			lock (_layoutListeners)
				listeners = _layoutListeners.ToArray();
			foreach (var l in listeners)
				l.OnGlobalLayout();
		}
	}

	/// <summary>Animates view properties; with nothing on screen to animate, values are set at once when the animation starts.</summary>
	public class ViewPropertyAnimator : Java.Lang.Object
	{
		readonly View _view;
		readonly List<Action> _pending = new List<Action>();
		bool _scheduled;

		internal ViewPropertyAnimator(View view) { _view = view; }

		public long Duration { get; private set; }

		ViewPropertyAnimator Add(Action set)
		{
			lock (_pending)
			{
				_pending.Add(set);
				if (!_scheduled)
				{
					_scheduled = true;
					_view.Post(Start);
				}
			}
			return this;
		}

		public ViewPropertyAnimator Alpha(float value) { return Add(() => _view.Alpha = value); }

		public ViewPropertyAnimator TranslationX(float value) { return Add(() => _view.TranslationX = value); }

		public ViewPropertyAnimator TranslationY(float value) { return Add(() => _view.TranslationY = value); }

		public ViewPropertyAnimator SetDuration(long duration)
		{
			Duration = duration;
			return this;
		}

		/// <summary>
		/// The pending values are applied at once, and Duration is kept but never used, whereas
		/// Android animates over it.
		/// </summary>
		public void Start()
		{
			Action[] pending;
			lock (_pending)
			{
				pending = _pending.ToArray();
				_pending.Clear();
				_scheduled = false;
			}
			if (pending.Length == 0)
				return;
			foreach (var set in pending)
				set();
		}

		public void Cancel()
		{
			lock (_pending)
				_pending.Clear();
		}
	}
}
