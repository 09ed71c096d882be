using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Com.Evmetia.Ims.Screens.Widget.ContextDialogHelper
{
    /// <summary>
    /// Header of a context menu before Lollipop: a single line of the item's name in the app's
    /// header colour, in place of the platform's title.
    /// </summary>
    public class ContextDialogHelperView : TextView
    {
        public ContextDialogHelperView(Context context) : base(context)
        {
            int padding = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 16, context.Resources.DisplayMetrics);
            SetPadding(padding, padding, padding, padding);
            SetSingleLine(true);
            Ellipsize = Android.Text.TextUtils.TruncateAt.End;
            SetTextSize(ComplexUnitType.Sp, 18);
            SetTextColor(context.Resources.GetColor(Resource.Color.header_tex_color));
            Gravity = GravityFlags.CenterVertical;
        }
    }
}
