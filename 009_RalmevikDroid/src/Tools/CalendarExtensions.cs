/*
 * Converts between Java calendar values and .NET date types. Calendars become DateTime values, and
 * DayOfWeek values become the matching Java Calendar day constants.
 */
using System;
using Java.Util;
using CalendarField = Java.Util.CalendarField;


namespace Ralmevik.Droid.Tools
{
    public static class CalendarExtensions
    {
        /// <summary>
        /// Java months run from 0 to 11, hence the +1 (Calendar month 0 becomes January = 1).
        /// Seconds and milliseconds are dropped, and the result carries the given kind without any
        /// time-zone conversion.
        /// </summary>
        public static DateTime ToDateTime(this Java.Util.Calendar calendar, DateTimeKind kind = DateTimeKind.Local)
        {
            return new DateTime(calendar.Get(CalendarField.Year),
                                calendar.Get(CalendarField.Month) + 1,
                                calendar.Get(CalendarField.DayOfMonth),
                                calendar.Get(CalendarField.HourOfDay),
                                calendar.Get(CalendarField.Minute),
                                0,
                                kind);
        }

        /// <summary>
        /// Maps each DayOfWeek by name rather than by number, because the two enums number their
        /// days differently. A value outside the seven names falls back to Monday.
        /// </summary>
        public static int ToCalendarDay(this System.DayOfWeek val)
        {
            int day = Calendar.Monday;
            switch (val)
            {
                case DayOfWeek.Monday:
                    day = Calendar.Monday;
                    break;
                case DayOfWeek.Tuesday:
                    day = Calendar.Tuesday;
                    break;
                case DayOfWeek.Wednesday:
                    day = Calendar.Wednesday;
                    break;
                case DayOfWeek.Thursday:
                    day = Calendar.Thursday;
                    break;
                case DayOfWeek.Friday:
                    day = Calendar.Friday;
                    break;
                case DayOfWeek.Saturday:
                    day = Calendar.Saturday;
                    break;
                case DayOfWeek.Sunday:
                    day = Calendar.Sunday;
                    break;
            }
            return day;
        }


    }
}
