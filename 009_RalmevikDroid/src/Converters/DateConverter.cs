/*
 * Converts between Java Date and .NET DateTime through milliseconds since the Unix epoch in UTC.
 */
using Java.Util;
using System;

namespace Ralmevik.Droid.Converters
{
    public static class DateConverter
    {
        public static DateTime ConvertLocalDateToDateTime(Date date)
        {
            long javaEpoch = date.Time;
            // Result is always DateTimeKind.Utc; for example 86,400,000 ms gives 1970-01-02 00:00
            // UTC.
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Add(TimeSpan.FromMilliseconds(javaEpoch));
        }

        public static Date ConvertDateTimeToLocalDate(DateTime dateTime)
        {
            // Unspecified or Local inputs are treated as local time by ToUniversalTime;
            // sub-millisecond ticks are truncated by the long cast.
            var utcEpoch = dateTime.ToUniversalTime().Subtract(
                 new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            return new Date((long)utcEpoch);
        }
    }
}
