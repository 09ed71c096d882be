/*
 * An activity with an empty label and a theme without an action bar, whose creation only delegates
 * to its CloseableFragmentActivity base.
 */
using System.Runtime;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Com.Evmetia.Ims.Utilities;
using Android.Runtime;
using Java.Lang;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Actions.Navigation;
using Mono.EvmeTia.Core.BL.Models;

namespace Com.Evmetia.Ims.Screen.BaseComponents
{
    /// <summary>
    /// With these ConfigurationChanges, rotation, screen size or layout changes and keyboard
    /// changes do not recreate the activity; Android reports them to the existing instance instead.
    /// </summary>
    [Activity(Label = "", Theme = "@style/Theme.EvmeTia.NoActionBar", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.KeyboardHidden)]
    public class CroppImageActivity : CloseableFragmentActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
    }
}
