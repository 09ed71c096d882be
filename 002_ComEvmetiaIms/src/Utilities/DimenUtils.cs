/*
 * Reads a float resource by id, resolving references, and returns the TypedValue's float, so the
 * id must name a float-typed value.
 */
using Android.Content;
using Android.Util;

namespace Com.Evmetia.Ims.Utilities
{
    public class DimenUtils
    {
        public static float GetDimenFloatValue(Context context, int id)
        {
            var value = new TypedValue();
            context.Resources.GetValue(id, value, true);
            return value.Float;
        }
    }
}
