/*
 * Shows a dialog that the user cannot dismiss, telling them the app must be upgraded. Both buttons
 * end the app through EvmeTiaApplication.App.Exit; the positive button first opens the app's store
 * listing.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Com.Evmetia.Ims.Screens.Settings;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Screens.Widget.MaterialDialog;
using FragmentManager = Android.Support.V4.App.FragmentManager;
using Uri = Android.Net.Uri;
using Com.Evmetia.Ims;

namespace Com.Evmetia.Ims.Screens.Authorization
{
	/// <summary>
	/// The translucent theme without a title bar leaves only the dialog visible, and
	/// single-instance launch makes repeated Open calls reuse one instance.
	/// </summary>
	[Activity(Label = "", Theme = "@android:style/Theme.Translucent.NoTitleBar", LaunchMode=LaunchMode.SingleInstance)]
	public class MustUpgradeActivity : FragmentActivity
	{
		public static void Open(Context context) {
			Intent intent = new Intent(context, typeof(MustUpgradeActivity));
			// NewTask is needed because Open may be given the application context, and Android
			// requires it to start an activity from a non-activity context.
			intent.SetFlags (ActivityFlags.NewTask);
			context.StartActivity (intent);
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate (bundle);
			new MaterialCompatBuilder (this)
				.SetTitle (GetString (Resource.String.error_occurred))
				.SetMessage (GetString (Resource.String.must_upgrade))
				.SetCancelable (false)
				.SetPositiveButton (GetString (Resource.String.must_upgrade_ok), (dialog, which) => {
					// Tries the store app link first and falls back to the web store page if no
					// activity handles it; Exit runs in either case.
					try {
						StartActivity (new Intent (Intent.ActionView, Uri.Parse ("market://details?id=" + PackageName)));
					} catch (ActivityNotFoundException) {
						StartActivity (new Intent (Intent.ActionView, Uri.Parse ("http://play.google.com/store/apps/details?id=" + PackageName)));
					}
					EvmeTiaApplication.App.Exit (this);
				})
				.SetNegativeButton (GetString (Resource.String.must_upgrade_cancel), (dialog, which) => {
					EvmeTiaApplication.App.Exit (this);
				})
				.Create ().Show ();
		}
	}
}
