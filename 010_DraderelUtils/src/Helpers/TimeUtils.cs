using System;
using System.Collections.Generic;

namespace Draderel.Utils
{
    /// <summary>
    /// Unix times, day ranges and the weekly time windows of the settings.
    /// </summary>
    public static class TimeUtils
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Seconds since 1970-01-01 (UTC) of a local time.
        /// </summary>
        public static int DateTimeToUnix(DateTime value)
        {
            var utc = value.Kind == DateTimeKind.Utc ? value : value.ToUniversalTime();
            return (int)Math.Floor((utc - UnixEpoch).TotalSeconds);
        }

        /// <summary>
        /// The local time of seconds since 1970-01-01 (UTC).
        /// </summary>
        public static DateTime UnixToDateTime(long seconds)
        {
            return UnixEpoch.AddSeconds(seconds).ToLocalTime();
        }

        public static IEnumerable<DateTime> EachDay(this DateTime from, DateTime thru)
        {
            return DateTimeUtils.EachDay(from, thru);
        }

        public static IEnumerable<DateTime> EachMonth(this DateTime from, DateTime thru)
        {
            return DateTimeUtils.EachMonth(from, thru);
        }

        public static DateTime Next(DateTime from, DayOfWeek dayOfWeek)
        {
            return DateTimeUtils.Next(from, dayOfWeek);
        }

        public static DateTime NextMonth(DateTime from)
        {
            return DateTimeUtils.NextMonth(from);
        }

        /// <summary>
        /// The quarter (1 to 4) of a date.
        /// </summary>
        public static int GetQuarter(DateTime date)
        {
            return (date.Month - 1) / 3 + 1;
        }

        /// <summary>
        /// Whether now lies in one of the windows of today. The windows are kept per day of the
        /// week (index 0 = Sunday, as DayOfWeek), each window as [from, to] time of day.
        /// </summary>
        public static bool IsInRange(TimeSpan[][][] windows)
        {
            return IsInRange(windows, DateTime.Now);
        }

        public static bool IsInRange(TimeSpan[][][] windows, DateTime now)
        {
            if (windows == null)
            {
                return false;
            }
            var day = (int)now.DayOfWeek;
            if (day >= windows.Length || windows[day] == null)
            {
                return false;
            }
            foreach (var window in windows[day])
            {
                if (window == null || window.Length < 2)
                {
                    continue;
                }
                if (window[0] <= now.TimeOfDay && now.TimeOfDay <= window[1])
                {
                    return true;
                }
            }
            return false;
        }
    }
}
