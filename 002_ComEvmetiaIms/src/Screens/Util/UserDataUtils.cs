/*
 * Validates a password and formats a user ID for display.
 */
using System.Text;
using Android.Content;
using Mono.EvmeTia.Core.BL;

namespace Com.Evmetia.Ims.Screens.Util
{
    internal class UserDataUtils
    {
        /// <summary>
        /// Returns a localized error text for the first rule broken, checked in order: empty,
        /// contains a space, shorter than 6 characters. Null means the password passes.
        /// </summary>
        public static string CheckPassword(Context context, string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return context.GetString(Resource.String.empty_password_error);
            }
            if (password.Contains(" "))
            {
                return context.GetString(Resource.String.password_error_spaces);
            }
            if (password.Length < 6)
            {
                return context.GetString(Resource.String.password_error_short);
            }

            return null;
        }

        /// <summary>
        /// Groups digits in threes from the right by inserting a space before each completed group,
        /// so 1234567 becomes 1 234 567.
        /// </summary>
        public static string FormatUserId(long userId)
        {
            var builder = new StringBuilder();
            var idDigits = userId.ToString().ToCharArray();
            var pos = 0;
            for (var x = idDigits.Length - 1; x >= 0; x--)
            {
                builder.Insert(0, idDigits[x]);
                if (pos == 2)
                {
                    builder.Insert(0, " ");
                    pos = 0;
                }
                else
                {
                    pos++;
                }
            }

            return builder.ToString();
        }

    }
}
