/*
 * Wraps a LinearLayout's measure and layout passes so that an optional SoftInputController is
 * called with the same arguments just before and just after each base pass. The controller is
 * attached through SetSoftInputController, and while it is null the view acts as a plain
 * LinearLayout.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Com.Evmetia.Ims.Screens.Widget.SoftInput {

	/// <summary>
	/// LinearLayout with ability to detect show / hide of soft keyboard.
	/// </summary>
	public class LinearLayoutSoftKeyboardDetector : LinearLayout {

		/// <summary>
		/// Null until a controller is set, and every hook checks it, so no controller call is made
		/// without one.
		/// </summary>
		private SoftInputController _SoftInputController;

		public LinearLayoutSoftKeyboardDetector(System.IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
		public LinearLayoutSoftKeyboardDetector(Context context) : base(context) { }
		public LinearLayoutSoftKeyboardDetector(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public LinearLayoutSoftKeyboardDetector(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

		public void SetSoftInputController(SoftInputController _controller) {
			_SoftInputController = _controller;
		}

		/// <summary>
		/// AfterMeasure runs once base.OnMeasure has stored this view's measured size, so the
		/// controller can compare it with what it saw in BeforeMeasure.
		/// </summary>
		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) {
			if (_SoftInputController != null) {
                _SoftInputController.BeforeMeasure(this, widthMeasureSpec, heightMeasureSpec);
			}
			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
			if (_SoftInputController != null) {
                _SoftInputController.AfterMeasure(this, widthMeasureSpec, heightMeasureSpec);
			}
		}

		/// <summary>
		/// Uses the same before-and-after order around the base layout of the children.
		/// </summary>
		protected override void OnLayout(bool changed, int l, int t, int r, int b) {
			if (_SoftInputController != null) {
                _SoftInputController.BeforeLayout(this, changed, l, t, r, b);
			}
			base.OnLayout(changed, l, t, r, b);
			if (_SoftInputController != null) {
                _SoftInputController.AfterLayout(this, changed, l, t, r, b);
			}
		}

		protected override void OnSizeChanged(int w, int h, int oldw, int oldh) {
			base.OnSizeChanged(w, h, oldw, oldh);
		}

		protected override void OnDetachedFromWindow() {
			base.OnDetachedFromWindow();
		}

		public override void RemoveAllViews() {
			base.RemoveAllViews();
		}
	}
}
