/*
 * Static helpers that scale a colour's alpha and resolve colour or drawable attributes from a
 * context's theme, falling back when the theme gives no value.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Com.Evmetia.Ims.Screens.Widget.MaterialDialog.Util
{
    public class DialogUtils
    {
        public static Color AdjustAlpha(int color, float factor)
        {
            // Only alpha is scaled and RGB is kept. For example, alpha 200 with factor 0.5 gives
            // 100.
            var alpha = (int)Math.Round(Color.GetAlphaComponent(color) * factor);
            var red = Color.GetRedComponent(color);
            var green = Color.GetGreenComponent(color);
            var blue = Color.GetBlueComponent(color);

            return Color.Argb(alpha, red, green, blue);
        }

        public static Color ResolveColor(Context context, int attr)
        {
            // A fallback of 0 is a fully transparent colour.
            return ResolveColor(context, attr, 0);
        }

        public static Color ResolveColor(Context context, int attr, int fallback)
        {
            // A single attribute is requested, so its value sits at index 0.
            var array = context.Theme.ObtainStyledAttributes(new[] { attr });
            try
            {
                return array.GetColor(0, fallback);
            }
            finally
            {
                // Recycle runs in finally, so the typed array is returned even if reading fails.
                array.Recycle();
            }   
        }

        public static Drawable ResolveDrawable(Context context, int attr)
        {
            return ResolveDrawable(context, attr, null);
        }

        private static Drawable ResolveDrawable(Context context, int attr, Drawable fallback)
        {
            var array = context.Theme.ObtainStyledAttributes(new[] { attr });
            try
            {
                var d = array.GetDrawable(0);

                // The fallback is used only when the theme gives no drawable. The public overload
                // passes null, so an unresolved attribute returns null.
                if (d == null && fallback != null)
                {
                    d = fallback;
                }

                return d;
            }
            finally
            {
                array.Recycle();
            }
        }
    }
}
