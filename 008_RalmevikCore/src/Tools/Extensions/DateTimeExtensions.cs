/*
 * Checks whether a moment's time of day falls inside a window that includes both ends. When start
 * is later than end the window wraps past midnight, so 22:00–06:00 contains 23:30 and 05:00 but
 * not 12:00.
 */
using System;

namespace Ralmevik.Core.Tools.Extensions
{
    public static class DateTimeExtensions
    {
        public static bool IsBetween(this DateTimeOffset now, TimeSpan start, TimeSpan end)
        {
            var checkTime = now.TimeOfDay;
            return start <= end
                ? checkTime >= start && checkTime <= end
                : checkTime >= start || checkTime <= end;
        }
    }
}
