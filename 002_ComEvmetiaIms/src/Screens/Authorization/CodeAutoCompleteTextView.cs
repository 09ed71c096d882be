/*
 * Debounces the autocomplete filtering of a text field. Each filter request is stored and
 * rescheduled on the UI handler, so filtering runs only after typing pauses for 200 ms.
 * PerformFiltering, Run and OnDestroy share the pending runnable (the view itself) and the last
 * text and key code. The owner must call OnDestroy so that no filter runs after teardown.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Com.Evmetia.Ims.Managers;
using Java.Lang;
using Exception = System.Exception;
using Object = Java.Lang.Object;

namespace Com.Evmetia.Ims.Screens.Authorization {
    public class CodeAutoCompleteTextView : AutoCompleteTextView, IRunnable {
        private const int SearchDelay = 200;
        private Handler _uiHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.UI);
        
        public CodeAutoCompleteTextView(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
        }

        public CodeAutoCompleteTextView(Context context) : base(context) {
        }

        public CodeAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) {
        }

        public CodeAutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) {
        }

        public CodeAutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) {
        }

        private System.Action<ICharSequence> _searchAction;
        private ICharSequence _latestText;
        private int _latestKeyCode;

        /// <summary>
        /// Removing before posting keeps at most one pending run. For example, keystrokes at 0, 100
        /// and 250 ms filter once, at 450 ms, using the text from 250 ms.
        /// </summary>
        protected override void PerformFiltering(ICharSequence text, int keyCode) {
            _latestText = text;
            _latestKeyCode = keyCode;
            _uiHandler.RemoveCallbacks(this);
            _uiHandler.PostDelayed(this, SearchDelay);
        }

        public void Run() {
            base.PerformFiltering(_latestText, _latestKeyCode);
        }

        public void OnDestroy() {
            _uiHandler.RemoveCallbacks(this);
        }
    }
}
