using System;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Graphics;

using Com.Evmetia.Ims.Utilities;

namespace Com.Evmetia.Ims.Screens.Widget.SoftInput
{
	/// <summary>
	/// Recommended usage (you can call other method too):
    /// - Override OnMeasure method, inside call:
	///		SoftInputController.BeforeMeasure And SoftInputController.AfterMeasure
	/// - Override OnLayout method, inside call:
	///		SoftInputController.BeforeLayout And SoftInputController.AfterLayout
	/// </summary>
	public class SoftInputController
	{
		private readonly int			_actionbarHeight;

		private readonly Activity		_activity;
		private readonly InputMethodManager	_imm;

        private int _prevProposedHeight;
        private int _prevCurrentHeight;

        private int _prevRectBottom;

        private int _prevLayoutBottom;
        private int _prevLayoutRight;

		/// <summary>
		/// The first argument is keyboard visibility; the second is always false from this class.
		/// </summary>
		public event Action<bool, bool> SoftInputStateChanged;

		public SoftInputController(Activity activity)
		{
			// 48 is passed to GetPixelsFromDips as the action bar height.
			_actionbarHeight	= ImageUtils.GetPixelsFromDips(48f);
			
			_activity = activity;
			_imm = (InputMethodManager)_activity.GetSystemService(Context.InputMethodService);
		}

		/// <summary>
		/// Call it on overrided OnMeasure in your view
		/// </summary>
		public void BeforeMeasure(View mainLayout, int widthMeasureSpec, int heightMeasureSpec)
        {
            int parentHeight = View.MeasureSpec.GetSize(heightMeasureSpec);

            // Gives the visible display coordinates
            Rect r = new Rect();
            _activity.Window.DecorView.GetWindowVisibleDisplayFrame(r);

            int bottom = r.Bottom;
            int height = _activity.WindowManager.DefaultDisplay.Height;

            // A change of more than 150 px in the visible frame's bottom counts as the keyboard
            // opening or closing. A zero on either side is ignored so the first measure does not
            // fire.
            if (Math.Abs(bottom - _prevRectBottom) > 150 && _prevRectBottom != 0 && bottom != 0)
            {
                // The keyboard height is the display height minus the visible bottom; for example,
                // 1920 - 1100 = 820.
                StoreKeyboardHeight(Math.Abs(height - bottom));
                FireKeyboardStateChangeAction(bottom < height);
            }

            _prevRectBottom = bottom;

        }

        /// <summary>
        /// This does not reset _prevRectBottom, so keyboard detection keeps its last baseline.
        /// </summary>
        public void ReInit()
        {
            _prevProposedHeight = 0;
            _prevCurrentHeight = 0;
            _prevLayoutBottom = 0;
            _prevLayoutRight = 0;
        }

        /// <summary>
        /// Zero heights are ignored so a saved height is never cleared. Portrait and landscape
        /// heights are kept separately.
        /// </summary>
        private void StoreKeyboardHeight(int height)
        {
            if (height == 0)
                return;
            if (EvmeTiaApplication.App.IsInPortraitMode())
            {
                EvmeTiaApplication.App.AccountSettings.KeyboardHeightPortrait = height;
            }
            else
            {
                EvmeTiaApplication.App.AccountSettings.KeyboardHeightLandscape = height;
            }
        }

        /// <summary>
        /// Call it on overrided OnMeasure in your view
        /// Would be called, only if measure was succesful
        /// </summary>
        public void AfterMeasure(View mainLayout, int widthMeasureSpec, int heightMeasureSpec)
        {
        }

        /// <summary>
        /// Call it on overrided OnLayout in your view
        /// </summary>
        public void BeforeLayout(View mainLayout, bool changed, int l, int t, int r, int b)
        {
            // Posted to run after the current layout pass, so the stored values describe the
            // finished layout.
            mainLayout.Post(() =>
            {
                if (_prevLayoutBottom != 0 && _prevLayoutBottom != b && _prevLayoutRight != 0)
                {
                    int width = _prevLayoutRight;
                    int height = r;
                }

                _prevLayoutBottom = b;
                _prevLayoutRight = r;
            });
        }

        /// <summary>
        /// Call it on overrided OnLayout in your view
        /// Would be called on layout is called and finished, if some results should be gotten after layout
        /// </summary>
        public void AfterLayout(View mainLayout, bool changed, int l, int t, int r, int b)
        {
        }

        /// <summary>
        /// Call it on overrided OnSizeChanged in your view
        /// </summary>
        public void OnSizeChanged(View mainLayout, int w, int h, int oldW, int oldH)
        {
        }

        /// <summary>
        /// Call it on overrided OnDetachedFromWindow in your view
        /// </summary>
        public void OnDetachedFromWindow(View mainLayout)
        {
        }

        private void FireKeyboardStateChangeAction(bool isKeyboardVisible)
        {
            if (SoftInputStateChanged != null)
                SoftInputStateChanged(isKeyboardVisible, false);
        }

        public void HideSoftInput(EditText inputField)
        {
            _imm.HideSoftInputFromWindow(inputField.WindowToken, 0);
        }

        [Obsolete]
        public void ShowSoftInput(EditText inputField)
        {
            // The Forced flag keeps the keyboard up until it is explicitly hidden.
            _imm.ToggleSoftInputFromWindow(inputField.ApplicationWindowToken, ShowSoftInputFlags.Forced, HideSoftInputFlags.None);
        }

        #region "Screen modes"
        public void SetAdjustNothingMode()
        {
            _activity.Window.SetSoftInputMode(Android.Views.SoftInput.AdjustNothing);
        }

        public void SetAdjustPanMode()
        {
            _activity.Window.SetSoftInputMode(Android.Views.SoftInput.AdjustPan);
        }

        public void SetAdjustResizeMode()
        {
            _activity.Window.SetSoftInputMode(Android.Views.SoftInput.AdjustResize);
        }
        #endregion
    }
}
