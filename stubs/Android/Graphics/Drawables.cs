// Part of the stand-in of Mono.Android (views): Android.Graphics.Drawables. A drawable keeps its
// bounds, state, alpha and callback; drawing does nothing.
using System;
using System.Collections.Generic;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Graphics.Drawables
{
	public abstract class Drawable : Java.Lang.Object
	{
		public interface ICallback
		{
			void InvalidateDrawable(Drawable who);
			void ScheduleDrawable(Drawable who, Java.Lang.IRunnable what, long when);
			void UnscheduleDrawable(Drawable who, Java.Lang.IRunnable what);
		}

		Rect _bounds = new Rect();
		int[] _state = new int[0];
		WeakReference<ICallback> _callback;

		protected Drawable() { }

		protected Drawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public abstract void Draw(Canvas canvas);

		public abstract void SetAlpha(int alpha);

		public abstract void SetColorFilter(ColorFilter colorFilter);

		public abstract int Opacity { get; }

		public void SetColorFilter(Color color, PorterDuff.Mode mode) { SetColorFilter(new PorterDuffColorFilter(color, mode)); }

		/// <summary>A copy of the bounds; setting them calls OnBoundsChange when they change.</summary>
		public Rect Bounds
		{
			get { return _bounds; }
			set { SetBounds(value.Left, value.Top, value.Right, value.Bottom); }
		}

		public void SetBounds(int left, int top, int right, int bottom)
		{
			if (_bounds.Left == left && _bounds.Top == top && _bounds.Right == right && _bounds.Bottom == bottom)
				return;
			// Replaces the Rect instead of setting the old one in place, as Android does, so a
			// Rect read earlier from Bounds keeps the old edges.
			_bounds = new Rect(left, top, right, bottom);
			OnBoundsChange(_bounds);
		}

		public void SetBounds(Rect bounds) { Bounds = bounds; }

		public void CopyBounds(Rect bounds) { bounds.Set(_bounds); }

		public Rect CopyBounds() { return new Rect(_bounds); }

		protected virtual void OnBoundsChange(Rect bounds) { }

		public virtual int IntrinsicWidth { get { return -1; } }

		public virtual int IntrinsicHeight { get { return -1; } }

		public virtual int MinimumWidth { get { return Math.Max(0, IntrinsicWidth); } }

		public virtual int MinimumHeight { get { return Math.Max(0, IntrinsicHeight); } }

		public virtual bool IsStateful { get { return false; } }

		/// <summary>Sets the state; true when it differs and OnStateChange says the look changed.</summary>
		public virtual bool SetState(int[] stateSet)
		{
			stateSet = stateSet ?? new int[0];
			if (System.Linq.Enumerable.SequenceEqual(stateSet, _state))
				return false;
			_state = stateSet;
			return OnStateChange(stateSet);
		}

		protected virtual bool OnStateChange(int[] state) { return false; }

		public int Level { get; private set; }

		public bool SetLevel(int level)
		{
			if (Level == level)
				return false;
			Level = level;
			return OnLevelChange(level);
		}

		protected virtual bool OnLevelChange(int level) { return false; }

		public virtual Drawable Current { get { return this; } }

		public void SetCallback(ICallback callback) { _callback = callback == null ? null : new WeakReference<ICallback>(callback); }

		public ICallback Callback
		{
			get
			{
				ICallback c;
				return _callback != null && _callback.TryGetTarget(out c) ? c : null;
			}
		}

		public void InvalidateSelf()
		{
			var c = Callback;
			if (c != null)
				c.InvalidateDrawable(this);
		}

		public void ScheduleSelf(Java.Lang.IRunnable what, long when)
		{
			var c = Callback;
			if (c != null)
				c.ScheduleDrawable(this, what, when);
		}

		public void UnscheduleSelf(Java.Lang.IRunnable what)
		{
			var c = Callback;
			if (c != null)
				c.UnscheduleDrawable(this, what);
		}

		public virtual bool SetVisible(bool visible, bool restart)
		{
			bool changed = IsVisible != visible;
			IsVisible = visible;
			return changed;
		}

		public bool IsVisible { get; private set; } = true;
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable() { }

		public ColorDrawable(Color color) { Color = color; }

		public Color Color { get; set; }

		public int Alpha { get { return Color.A; } }

		public override void Draw(Canvas canvas) { }

		/// <summary>
		/// Replaces the colour's alpha, whereas Android scales the alpha of the colour given to the
		/// drawable by this value, so 128 on a colour of alpha 128 gives 64 there.
		/// </summary>
		public override void SetAlpha(int alpha) { Color = Color.Argb(alpha, Color.R, Color.G, Color.B); }

		/// <summary>
		/// The filter is ignored, whereas Android's ColorDrawable applies it when drawing.
		/// </summary>
		public override void SetColorFilter(ColorFilter colorFilter) { }

		public override int Opacity { get { return Color.A == 255 ? (int)Format.Opaque : Color.A == 0 ? (int)Format.Transparent : (int)Format.Translucent; } }
	}

	public class BitmapDrawable : Drawable
	{
		public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }

		/// <summary>
		/// The resources are ignored; Android takes a target density from them and scales the
		/// intrinsic size by it, which here is always the bitmap's pixel size.
		/// </summary>
		public BitmapDrawable(Resources res, Bitmap bitmap) { Bitmap = bitmap; }

		public Bitmap Bitmap { get; private set; }

		public Paint Paint { get; } = new Paint(PaintFlags.FilterBitmap | PaintFlags.Dither);

		public override int IntrinsicWidth { get { return Bitmap == null ? -1 : Bitmap.Width; } }

		public override int IntrinsicHeight { get { return Bitmap == null ? -1 : Bitmap.Height; } }

		public override void Draw(Canvas canvas) { }

		public override void SetAlpha(int alpha) { Paint.Alpha = alpha; }

		public override void SetColorFilter(ColorFilter colorFilter) { Paint.SetColorFilter(colorFilter); }

		public override int Opacity { get { return (int)Format.Translucent; } }
	}

	public class DrawableContainer : Drawable
	{
		public override void Draw(Canvas canvas) { }

		public override void SetAlpha(int alpha) { }

		public override void SetColorFilter(ColorFilter colorFilter) { }

		public override int Opacity { get { return (int)Format.Translucent; } }
	}

	/// <summary>A frame animation; running it shows the frames in turn on the host's main looper.</summary>
	public class AnimationDrawable : DrawableContainer, Java.Lang.IRunnable
	{
		readonly List<Tuple<Drawable, int>> _frames = new List<Tuple<Drawable, int>>();
		int _current;

		public void AddFrame(Drawable frame, int duration) { _frames.Add(Tuple.Create(frame, duration)); }

		public int NumberOfFrames { get { return _frames.Count; } }

		public bool OneShot { get; set; }

		public bool IsRunning { get; private set; }

		public override Drawable Current { get { return _frames.Count == 0 ? this : _frames[_current].Item1; } }

		public void Start()
		{
			if (IsRunning || _frames.Count == 0)
				return;
			// Carries on from the current frame, where Android's start goes back to the first one.
			IsRunning = true;
			ScheduleSelf(this, Android.OS.SystemClock.UptimeMillis() + _frames[_current].Item2);
		}

		public void Stop()
		{
			if (!IsRunning)
				return;
			IsRunning = false;
			UnscheduleSelf(this);
		}

		public void Run()
		{
			if (!IsRunning)
				return;
			if (_current + 1 >= _frames.Count && OneShot)
			{
				IsRunning = false;
				return;
			}
			_current = (_current + 1) % _frames.Count;
			InvalidateSelf();
			ScheduleSelf(this, Android.OS.SystemClock.UptimeMillis() + _frames[_current].Item2);
		}
	}
}
