/*
 * Shows the upgrade screen. BillingActivity hosts a single BillingFragment that inflates
 * fragment_billing. Its intent filter lets an implicit intent with EvmeTiaActions.ActionBilling
 * and the default category open it, and it stays in portrait.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Com.Evmetia.Ims.Actions;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Screens.Widget;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Fragment = Android.Support.V4.App.Fragment;

namespace Com.Evmetia.Ims.Screens.Billing
{
    [Activity(Label = "@string/upgrade_title", Theme = "@style/Theme.EvmeTia", ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter(new[] {EvmeTiaActions.ActionBilling}, Categories = new[] {"android.intent.category.DEFAULT"})]
    public class BillingActivity : SingleFragmentActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

        }

        protected override Fragment OnCreatePane()
        {
            return new BillingFragment();
        }
    }

    public class BillingFragment : BaseFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            return inflater.Inflate(Resource.Layout.fragment_billing, container, false);
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // The title is set here because the host activity has finished its own creation by
            // this callback.
            Activity.Title = GetString(Resource.String.upgrade_title);
        }
    }
}
