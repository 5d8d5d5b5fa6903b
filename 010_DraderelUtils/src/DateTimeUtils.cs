/*
 * Helpers for calendar ranges, next-date steps, quarter numbers, tick truncation and build times.
 * The Each… methods are lazy iterators. Each starts at midnight of from's day and steps by a fixed
 * unit until the running value's date passes thru's date, and nothing runs until the sequence is
 * enumerated. The build-time helpers chain from an Assembly to its file location to the raw header
 * bytes of that file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Draderel.Utils
{
    public static class DateTimeUtils
    {
        /// <summary>
        /// The time of day of both arguments is ignored. The sequence runs from midnight of from's
        /// day to 23:59:59 of thru's day, so from and thru on the same day yield 86400 values, and
        /// a thru date before from yields none.
        /// </summary>
        public static IEnumerable<DateTime> EachSecond( DateTime from, DateTime thru )
        {
            for ( DateTime datetime = from.Date; datetime.Date <= thru.Date; datetime = datetime.AddSeconds( 1 ) )
                yield return datetime;
        }

        public static IEnumerable<DateTime> EachMinute( DateTime from, DateTime thru )
        {
            for ( DateTime datetime = from.Date; datetime.Date <= thru.Date; datetime = datetime.AddMinutes( 1 ) )
                yield return datetime;
        }

        public static IEnumerable<DateTime> EachHour( DateTime from, DateTime thru )
        {
            for ( DateTime datetime = from.Date; datetime.Date <= thru.Date; datetime = datetime.AddHours( 1 ) )
                yield return datetime;
        }

        public static IEnumerable<DateTime> EachDay( DateTime from, DateTime thru )
        {
            for ( DateTime day = from.Date; day.Date <= thru.Date; day = day.AddDays( 1 ) )
                yield return day;
        }

        public static IEnumerable<DateTime> EachWeek( DateTime from, DateTime thru )
        {
            for ( DateTime day = from.Date; day.Date <= thru.Date; day = day.AddDays( 7 ) )
                yield return day;
        }

        /// <summary>
        /// AddMonths clamps to the last day of a shorter month, and the clamp carries forward:
        /// starting on Jan 31 gives Jan 31, Feb 28 (or 29), Mar 28, Apr 28.
        /// </summary>
        public static IEnumerable<DateTime> EachMonth( DateTime from, DateTime thru )
        {
            for ( DateTime month = from.Date; month.Date <= thru.Date; month = month.AddMonths( 1 ) )
                yield return month;
        }

        public static IEnumerable<DateTime> EachYear( DateTime from, DateTime thru )
        {
            for ( DateTime year = from.Date; year.Date <= thru.Date; year = year.AddYears( 1 ) )
                yield return year;
        }

        /// <summary>
        /// The result is always strictly after from, at midnight. Asking for Wednesday from a
        /// Wednesday gives target 3 + 7 = 10 and adds 7 days, while asking for Friday from a
        /// Wednesday adds 2.
        /// </summary>
        public static DateTime Next( DateTime from, DayOfWeek dayOfWeek )
        {
            int start = ( int )from.DayOfWeek;
            int target = ( int )dayOfWeek;
            if ( target <= start )
                target += 7;
            return from.AddDays( target - start ).Date;
        }
        /// <summary>
        /// Returns the first day of the following month at midnight, so any time on Jan 31 gives
        /// Feb 1.
        /// </summary>
        public static DateTime NextMonth( DateTime from )
        {
            return new DateTime( from.Year, from.Month, 1 ).AddMonths( 1 );
        }

        /// <summary>
        /// Moves three months ahead from the first of from's month, without aligning to a quarter
        /// start: Feb 15 gives May 1.
        /// </summary>
        public static DateTime NextQuarter( DateTime from )
        {
            return new DateTime( from.Year, from.Month, 1 ).AddMonths( 3 );
        }

        public static DateTime GetBuildTimeLocal( System.Reflection.Assembly assembly )
        {
            return GetBuildTimeUtc( assembly ).ToLocalTime();
        }
        public static DateTime GetBuildTimeUtc( System.Reflection.Assembly assembly )
        {
            return GetBuildTimeUtc( assembly.Location );
        }
        /// <summary>
        /// Reads the first 2048 bytes of a PE file. The 32-bit value at offset 60 is the offset of
        /// the PE signature, and the linker timestamp sits 8 bytes after it as seconds since the
        /// Unix epoch in UTC. Both positions must lie within the bytes read.
        /// </summary>
        public static DateTime GetBuildTimeUtc( string filePath )
        {
            const int cPeHeaderOffset = 60;
            const int cLinkerTimestampOffset = 8;
            byte[] b = new byte[2048];
            System.IO.FileStream s = null;

            try
            {
                s = new System.IO.FileStream( filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite );
                s.Read( b, 0, 2048 );
            }
            finally
            {
                if ( s != null ) s.Close();
            }

            int i = BitConverter.ToInt32( b, cPeHeaderOffset );
            int secondsSince1970 = BitConverter.ToInt32( b, i + cLinkerTimestampOffset );
            var d = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );
            d = d.AddSeconds( secondsSince1970 );
            return d;
        }

        public static int GetQuarter( DateTime date )
        {
            // The month (1–12) indexes the table at Month - 1, so May reads index 4 and gives
            // quarter 2.
            return new int[] { 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4 }[ date.Month - 1 ];
        }

        /// <summary>
        /// Quarters are counted from April: April–June is 1 and January–March is 4, so February
        /// gives 4.
        /// </summary>
        public static int GetFinancialQuarter( DateTime date )
        {
            return new int[] { 4, 4, 4, 1, 1, 1, 2, 2, 2, 3, 3, 3 }[ date.Month - 1 ];
        }

        /// <summary>
        /// Subtracts the remainder of Ticks modulo the span, so 10:37:45 truncated to 15 minutes
        /// becomes 10:30:00, and AddTicks keeps the Kind. A zero span returns the input unchanged,
        /// which also avoids a division by zero.
        /// </summary>
        public static DateTime Truncate( this DateTime dateTime, TimeSpan timeSpan )
        {
            if ( timeSpan == TimeSpan.Zero ) return dateTime;
            if ( dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue ) return dateTime; // do not modify "guard" values
            return dateTime.AddTicks( -( dateTime.Ticks % timeSpan.Ticks ) );
        }
    }

}
