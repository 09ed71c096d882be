/*
 * Date helpers for chat history. DeltaDays counts calendar days between now and a time, both taken
 * in local time. GetSymbolicData turns that count into a section label, cached in a static
 * dictionary together with the static AllHeader. SetHistoryPeriod maps a history setting to the
 * midnight it starts from, and DateTimeToMilliseconds gives milliseconds since the Unix epoch.
 */
using System;
using System.Collections.Generic;
using Android.Content;

namespace Com.Evmetia.Ims.Screens.Util
{
    public static class TimeUtils
    {
        /// <summary>
        /// Label cache keyed by day difference, with every difference above 7 stored under 8.
        /// </summary>
        private static readonly Dictionary<int, string> dateLabels = new Dictionary<int, string>();

        #region Constants

        private const string Tag = "TimeUtils";
        /// <summary>
        /// 86,400 seconds times 1,000 times 10,000 is 864,000,000,000, one day in 100-nanosecond
        /// ticks.
        /// </summary>
        private const long TimeDayConst = 60L * 60L * 24L * 1000L * 10000L;

        public const string HistoryDay = "day";
        public const string History3Days = "3days";
        public const string HistoryWeek = "week";
        public const string HistoryMonth = "month";
        public const string HistoryAlways = "always";

        #endregion

        #region Public string AllHeader

        public static string AllHeader;

        #endregion

        #region Static methods

        /// <summary>
        /// Compares dates only, so a time three calendar days back gives 3 whatever the hour. Year
        /// 1, the default DateTime, gives 0.
        /// </summary>
        public static int DeltaDays(DateTime time)
        {
            TimeSpan delta = DateTime.UtcNow.ToLocalTime().Date - time.ToLocalTime().Date;
            return time.Year != 1 ? delta.Days : 0;
        }

        public static bool IsToday(DateTime time)
        {
            return DateTime.UtcNow.ToLocalTime().Date.Equals(time.Date);
        }

        public static bool IsYesterday(DateTime time)
        {
            return DateTime.UtcNow.ToLocalTime().Date.AddDays(-1).Equals(time.Date);
        }

        /// <summary>
        /// Difference 0 maps to today and 1 to yesterday; anything else, future days included, maps
        /// to AllHeader. For example, difference 12 uses key 8, and difference 3 is cached under 3
        /// with the earlier label.
        /// </summary>
        public static string GetSymbolicData(Context context, DateTime mDateTime)
        {
            int deltaDays = DeltaDays(mDateTime);
            string res = "";
            if (dateLabels.ContainsKey(deltaDays > 7 ? 8 : deltaDays))
            {
                res = dateLabels[deltaDays > 7 ? 8 : deltaDays];
            }
            else
            {
                if (deltaDays == 0)
                {
                    res = context.Resources.GetString(Resource.String.today);
                }
                else if (deltaDays == 1)
                {
                    res = context.Resources.GetString(Resource.String.yesterday);
                }
                else
                {
                    // AllHeader is loaded from resources only while it is empty, so a value set
                    // from outside wins.
                    if (string.IsNullOrEmpty(AllHeader))
                    {
                        AllHeader = context.Resources.GetString(Resource.String.earlier);
                    }
                    res = AllHeader;
                }
                dateLabels.Add(deltaDays > 7 ? 8 : deltaDays, res);
            }

            return res;
        }

        public static DateTime SetHistoryPeriod(string newValue, DateTime baseTime)
        {
            DateTime newStartTime;

            // Unknown settings and results before DateTime.MinValue both become the default
            // DateTime in year 1. A null newValue throws from Equals, since only
            // ArgumentOutOfRangeException is caught.
            try
            {
                // Calculate when our storage should be filled from
                if (newValue.Equals(HistoryDay))
                {
                    newStartTime = baseTime.AddDays(-1);
                }
                else if (newValue.Equals(History3Days))
                {
                    newStartTime = baseTime.AddDays(-3);
                }
                else if (newValue.Equals(HistoryWeek))
                {
                    newStartTime = baseTime.AddDays(-7);
                }
                else if (newValue.Equals(HistoryMonth))
                {
                    newStartTime = baseTime.AddMonths(-1);
                }
                else
                {
                    newStartTime = new DateTime();
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                newStartTime = new DateTime(); // 0
            }

            // The time of day is dropped, so the period starts at midnight.
            return newStartTime.Date;
        }

        /// <summary>
        /// Subtract uses ticks and ignores Kind, so a local time is measured as if it were UTC.
        /// </summary>
        public static long DateTimeToMilliseconds(DateTime datetime)
        {
            var baseDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return (long)datetime.Subtract(baseDateTime).TotalMilliseconds;
        }

        #endregion
    }
}
