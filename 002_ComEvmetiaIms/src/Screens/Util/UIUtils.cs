/*
 * Static UI helpers: releasing a window's view tree before teardown, API level and device checks,
 * and creating, showing and dismissing progress dialogs from any thread. Show and dismiss run at
 * once on the main thread and otherwise post to the UI handler, because dialogs must be touched on
 * the main thread.
 */
using System;
using Mono.EvmeTia.Core.BL.Models;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.OS;
using Com.Evmetia.Ims.Managers;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Content.Res;

namespace Com.Evmetia.Ims.Screens.Util
{
	public class UIUtils
    {
        /// <summary>
        /// Skips a null window or one whose Java peer is gone (zero handle). It then walks the view
        /// tree from the root and afterwards forces a collection so the released managed wrappers
        /// can be reclaimed.
        /// </summary>
        public static void UnbindDrawables(Window window)
        {
                if (window == null || window.Handle == IntPtr.Zero)
                    return;

                var view = window.DecorView;
                if (view != null && view.Handle != IntPtr.Zero)
                {
                    UnbindDrawables(view.RootView);
                       
                    GC.Collect();
                }
        }

        /// <summary>
        /// Detaches each background's callback so the drawable no longer refers back to its view.
        /// It recurses into children before removing them, which keeps the index loop valid.
        /// AdapterView is left alone because Android's AdapterView throws on RemoveAllViews.
        /// </summary>
        private static void UnbindDrawables(View view)
        {
            if (view != null && view.Handle != IntPtr.Zero)
            {
                if (view.Background != null)
                {
                    view.Background.SetCallback(null);
                }
                if (view is ViewGroup)
                {
                    for (int i = 0; i < (view as ViewGroup).ChildCount; i++)
                    {
                        UnbindDrawables((view as ViewGroup).GetChildAt(i));
                    }
                    if (!(view is AdapterView))//not a cascade fix!
                        (view as ViewGroup).RemoveAllViews();
                }
            }
        }


        /// <summary>
        /// Hardware layers are requested only on API 16 or newer; on older devices the call does
        /// nothing.
        /// </summary>
        public static void SetHardwareLayerSafe(View v)
        {
            if (IsJellyBean)
            {
                v.SetLayerType(LayerType.Hardware, null);
            }
        }

        public static bool IsLandscape(Context context)
        {
                return context.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape;
        }

        public static bool IsICS
        {
            get { return (int)Android.OS.Build.VERSION.SdkInt >= 14; }
        }

        public static bool IsJellyBean
        {
            get { return (int)Android.OS.Build.VERSION.SdkInt >= 16; }
        }

        public static bool IsLollipop
        {
            get { return (int)Android.OS.Build.VERSION.SdkInt >= 21; }
        }

        /// <summary>
        /// Exact match on API 19, so later versions are false.
        /// </summary>
        public static bool IsKitkat
        {
            get { return Android.OS.Build.VERSION.SdkInt == BuildVersionCodes.Kitkat; }
        }

        /// <summary>
        /// Masks out the screen-size bits; the size is large or extra-large only when it is at
        /// least SizeLarge. For example, Large (3) gives true and Normal (2) gives false.
        /// </summary>
        public static bool IsTablet(Context context)
        {
            return ((int)context.Resources.Configuration.ScreenLayout & (int)ScreenLayout.SizeMask) >= (int)ScreenLayout.SizeLarge;
        }

        public static bool IsKitkatS5
        {
            get { return IsKitkat && "SM-G900F".Equals(Android.OS.Build.Model); }
        }

        /// <summary>
        /// Returns null for a null or finishing activity. Otherwise it hides the keyboard and
        /// builds the dialog without showing it; the caller passes it to ShowProgressDialog.
        /// </summary>
        public static ProgressDialog CreateSimpleProgressDialog(Activity activity)
        {
            if (activity == null || activity.IsFinishing)
                return null;

            EvmeTiaApplication.App.HideKeyboard(activity.Window.CurrentFocus);

            ProgressDialog progressDialog = new ProgressDialog(activity);
            progressDialog.SetMessage(activity.GetString(Resource.String.loading));
            return progressDialog;
        }

        /// <summary>
        /// A null dialog is ignored, so the null returned by CreateSimpleProgressDialog can be
        /// passed straight in.
        /// </summary>
        public static void ShowProgressDialog(ProgressDialog progressDialog)
        {
            if (progressDialog == null)
                return;

            if (Looper.MyLooper() == Looper.MainLooper)
            {
                ShowProgressDialogInternal(progressDialog);
                return;
            }

			var handler = HandlerPool.Instance.GetHandler(HandlerPool.Type.UI);
			var o = new System.Action(()=> ShowProgressDialogInternal(progressDialog));
            handler.Post(o);
        }

        /// <summary>
        /// The IsShowing check keeps repeated calls from showing the dialog twice.
        /// </summary>
        private static void ShowProgressDialogInternal(ProgressDialog progressDialog)
        {
            if (!progressDialog.IsShowing)
            {
                progressDialog.Show();
            }
        }

        public static void DismissProgressDialog(ProgressDialog progressDialog)
        {
            if (progressDialog == null)
                return;

            if (Looper.MyLooper() == Looper.MainLooper)
            {
                DismissProgressDialogInternal(progressDialog);
                return;
            }

			var handler = HandlerPool.Instance.GetHandler(HandlerPool.Type.UI);
			var o = new Action(() => DismissProgressDialogInternal(progressDialog));
            handler.Post(o);
        }

        private static void DismissProgressDialogInternal(ProgressDialog progressDialog)
        {
            if (progressDialog != null)
            {
                if (progressDialog.IsShowing)
                    progressDialog.Dismiss();
            }
        }
	}
}
