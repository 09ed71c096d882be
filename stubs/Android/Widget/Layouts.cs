// Part of the stand-in of Mono.Android (views): image views, progress bars and the layout
// containers (LinearLayout, RelativeLayout, FrameLayout, ScrollView, ViewAnimator/ViewFlipper).
// Containers only hold their children; ViewAnimator shows one child at a time.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public class ImageView : View
	{
		public sealed class ScaleType : Java.Lang.Enum
		{
			public static readonly ScaleType Matrix = new ScaleType("MATRIX");
			public static readonly ScaleType FitXy = new ScaleType("FIT_XY");
			public static readonly ScaleType FitStart = new ScaleType("FIT_START");
			public static readonly ScaleType FitCenter = new ScaleType("FIT_CENTER");
			public static readonly ScaleType FitEnd = new ScaleType("FIT_END");
			public static readonly ScaleType Center = new ScaleType("CENTER");
			public static readonly ScaleType CenterCrop = new ScaleType("CENTER_CROP");
			public static readonly ScaleType CenterInside = new ScaleType("CENTER_INSIDE");

			readonly string _name;

			ScaleType(string name) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { _name = name; }

			public override string ToString() { return _name; }
		}

		Drawable _drawable;
		ScaleType _scaleType = ScaleType.FitCenter;

		public ImageView(Context context) : base(context) { }

		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

		protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>The android:src of the layout, or the name of the last image resource set.</summary>
		public string SourceName { get; set; }

		public Drawable Drawable { get { return _drawable; } }

		public virtual void SetImageDrawable(Drawable drawable)
		{
			if (_drawable == drawable)
				return;
			if (_drawable != null)
				_drawable.SetCallback(null);
			_drawable = drawable;
			if (drawable != null)
				drawable.SetCallback(this);
			Invalidate();
		}

		public virtual void SetImageBitmap(Bitmap bm)
		{
			SetImageDrawable(bm == null ? null : new BitmapDrawable(Resources, bm));
		}

		public virtual void SetImageResource(int resId)
		{
			SourceName = resId == 0 ? null : "@drawable/" + (AppResources.NameOf("Drawable", resId) ?? resId.ToString());
			SetImageDrawable(resId != 0 ? AppResources.GetDrawable(Context, resId) : null);
		}

		public virtual void SetScaleType(ScaleType scaleType) { _scaleType = scaleType; }

		public ColorFilter ColorFilter { get; private set; }

		public void SetColorFilter(ColorFilter cf) { ColorFilter = cf; }

		public void SetColorFilter(Color color, PorterDuff.Mode mode) { ColorFilter = new PorterDuffColorFilter(color, mode); }

		/// <summary>
		/// The drawable is drawn as it stands: the scale type and the color filter kept here are
		/// never applied. Android's ImageView scales the drawable into the view by its scale type
		/// and applies the color filter.
		/// </summary>
		protected override void OnDraw(Canvas canvas)
		{
			if (_drawable != null)
				_drawable.Draw(canvas);
		}

		public override void InvalidateDrawable(Drawable dr)
		{
			if (dr == _drawable)
				Invalidate();
			else
				base.InvalidateDrawable(dr);
		}
	}

	public class ImageButton : ImageView
	{
		/// <summary>
		/// Only Clickable is set here, while Android's ImageButton also makes itself focusable.
		/// </summary>
		public ImageButton(Context context) : base(context) { Clickable = true; }

		public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }

		public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }

		protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	public class ProgressBar : View
	{
		public ProgressBar(Context context) : base(context) { }

		public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>
		/// Any value is stored as given, while Android's ProgressBar clamps the progress into its
		/// range, up to Max.
		/// </summary>
		public int Progress { get; set; }

		public int Max { get; set; } = 100;

		public bool Indeterminate { get; set; } = true;
	}

	public enum Orientation
	{
		Horizontal = 0,
		Vertical = 1
	}

	public class LinearLayout : ViewGroup
	{
		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }

			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }

			public GravityFlags Gravity { get; set; }
		}

		public LinearLayout(Context context) : base(context) { }

		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

		protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) { return p is LayoutParams; }

		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) { return new LayoutParams(p); }

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() { return new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent); }

		public Orientation Orientation { get; set; }

		public void SetGravity(GravityFlags gravity) { Gravity = gravity; }

		public GravityFlags Gravity { get; private set; }

		/// <summary>
		/// Children are not measured or placed here, and Orientation and Gravity are only stored.
		/// Android's LinearLayout lines its children up along its orientation.
		/// </summary>
		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			base.OnLayout(changed, l, t, r, b);
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }

			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
		}

		public RelativeLayout(Context context) : base(context) { }

		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

		protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) { return p is LayoutParams; }

		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) { return new LayoutParams(p); }

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() { return new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent); }
	}

	public class FrameLayout : ViewGroup
	{
		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }

			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }

			public GravityFlags Gravity { get; set; }
		}

		public FrameLayout(Context context) : base(context) { }

		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

		protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) { return p is LayoutParams; }

		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) { return new LayoutParams(p); }

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() { return new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent); }
	}

	/// <summary>
	/// Any number of children can be added here, unlike Android's ScrollView, which throws
	/// IllegalStateException when a second direct child is added.
	/// </summary>
	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context) { }

		public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	/// <summary>Shows one child at a time: the others are gone.</summary>
	public class ViewAnimator : FrameLayout
	{
		int _displayed;

		public ViewAnimator(Context context) : base(context) { }

		public ViewAnimator(Context context, IAttributeSet attrs) : base(context, attrs) { }

		protected ViewAnimator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public override void AddView(View child, int index, ViewGroup.LayoutParams lp)
		{
			base.AddView(child, index, lp);
			Show(_displayed);
		}

		public int DisplayedChild
		{
			get { return _displayed; }
			set
			{
				int count = ChildCount;
				if (count == 0)
					return;
				_displayed = value >= count ? 0 : value < 0 ? count - 1 : value;
				Show(_displayed);
			}
		}

		public View CurrentView { get { return GetChildAt(_displayed); } }

		void Show(int index)
		{
			for (int i = 0; i < ChildCount; i++)
				GetChildAt(i).Visibility = i == index ? ViewStates.Visible : ViewStates.Gone;
		}

		public virtual void ShowNext() { DisplayedChild = _displayed + 1; }

		public virtual void ShowPrevious() { DisplayedChild = _displayed - 1; }
	}

	public class ViewFlipper : ViewAnimator
	{
		public ViewFlipper(Context context) : base(context) { }

		public ViewFlipper(Context context, IAttributeSet attrs) : base(context, attrs) { }

		protected ViewFlipper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}
}
