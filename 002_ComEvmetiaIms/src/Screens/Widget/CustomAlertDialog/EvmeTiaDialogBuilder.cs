/*
 * A dialog builder whose constructor applies the app's background, divider, title and message text
 * colors from resources, so every dialog built from it starts with that scheme.
 */
using Android.Content;

namespace Com.Evmetia.Ims.Screens.Widget.CustomAlertDialog
{
    public class EvmeTiaDialogBuilder : BaseDialogBuilder
    {
        public EvmeTiaDialogBuilder(Context context)
            : base(context)
        {
            SetBackgroundColor(Resource.Color.dialog_background);
            SetDividerColor(Resource.Color.dialog_divider_background);
            SetTitleColor(Resource.Color.information_light_purple);
            SetMessageTextColor(Resource.Color.text_color);
        }
    }
}
