/*
 * String helpers: one re-decodes text through a byte conversion, and two build a SpannableString
 * with a single foreground colour span over a character range.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Java.Lang;
using System.Text;

namespace Com.Evmetia.Ims.Utilities
{
    public class StringUtils
    {
        public static string ConvertToUTF8String(string baseString)
        {
            // Encodes with the platform default encoding and decodes those bytes as UTF-8; when
            // the default is UTF-8, the text comes back unchanged.
            byte[] UTF8Bytes = Encoding.Default.GetBytes(baseString);
            return Encoding.UTF8.GetString(UTF8Bytes);
        }

        public static SpannableString GetMutiColorString(string baseString, int startpos, int endpos, Color color)
        {
            var foregroundColorSpan = new ForegroundColorSpan(color);
            // Wraps the colour in a new ForegroundColorSpan and delegates to the span overload.
            return StringUtils.GetMutiColorString(baseString, startpos, endpos, foregroundColorSpan);
        }

        public static SpannableString GetMutiColorString(string baseString, int startpos, int endpos,
                ForegroundColorSpan foregroundColorSpan)
        {
            var spanString = new SpannableString(baseString);
            // The span covers startpos up to but not including endpos; ExclusiveExclusive means
            // text later inserted at either edge does not take on the colour.
            spanString.SetSpan(foregroundColorSpan, startpos, endpos, SpanTypes.ExclusiveExclusive);
            return spanString;
        }
    }
}
