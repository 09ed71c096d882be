/*
 * Callback letting settings screens ask their host to open a support Fragment.
 */
using Android.Support.V4.App;


namespace Com.Evmetia.Ims.Screens.Settings
{
    interface SettingsCallback
    {
        void OpenFragment(Fragment fragment);
    }
}
