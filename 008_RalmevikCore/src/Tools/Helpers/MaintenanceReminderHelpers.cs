/*
 * Computes when a maintenance reminder fires. GetFirstReminderDate finds the next occurrence of
 * the reminder's weekday and time from now, and GetNextScheduleDate steps a given date forward by
 * the reminder's cadence. Weekly cadences add whole days, while monthly and yearly ones land on
 * the reminder's weekday in a week of the target month chosen by GetStartWeek, which reads the
 * current date. Results are built as local times.
 */
using System;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.Tools.Helpers
{
    /// <summary>
    /// Utility methods for <see cref="MaintenanceReminder"/>
    /// </summary>
    public static class MaintenanceReminderHelpers
    {
        /// <summary>
        /// Max allowed schedules per Reminder
        /// </summary>
        public const int MAX_SCHEDULE_LIMIT = 20;

        /// <summary>
        /// Determines if a given ReminderFrequency should schedule for specific dates
        /// </summary>
        public static bool ShouldScheduleSpecificDates(this ReminderFrequency frequency)
        {
            return
                frequency == ReminderFrequency.Every2Weeks ||
                frequency == ReminderFrequency.Every3Months ||
                frequency == ReminderFrequency.Every6Months ||
                frequency == ReminderFrequency.OnceAMonth;
        }

        public static string GetUniqueId(string reminderId, int reminderNumber)
        {
            // Combines the reminder id and its sequence number into one id, so reminder abc with
            // number 3 gives abc_3.
            return $"{reminderId}_{reminderNumber}";
        }

        public static DateTime GetFirstReminderDate(this MaintenanceReminder reminder)
        {
            var now = DateTime.Now;

            var targetTargetDay = reminder.DayOfWeek;
            var scheduledTime = reminder.ScheduledTime;

            var currentDayOfWeek = now.DayOfWeek;
            //if target day has name and it's the same as now's day of week..
            //compare time to check if we didn't pass it yet
            int daysToAdd = 0;
            var weekDays = 7;
            if (targetTargetDay == currentDayOfWeek)
            {
                if (now.TimeOfDay > scheduledTime)
                {
                    //schedule for next week
                    daysToAdd = weekDays;
                }
            }
            //if target day has name and its not the same as now's day of week..
            //Just find the difference..
            else if (targetTargetDay > currentDayOfWeek)
            {
                daysToAdd = targetTargetDay - currentDayOfWeek;
            }
            else
            {
                // Wraps into next week, e.g. now Friday (5) and target Monday (1) gives 7 - 5 + 1
                // = 3 days.
                daysToAdd = weekDays - (int)currentDayOfWeek + (int)targetTargetDay;
            }

            var calculatedDate = now.AddDays(daysToAdd);

            // Keeps only the date part and sets the time to the scheduled hours and minutes, with
            // seconds zeroed.
            return new DateTime(calculatedDate.Year, calculatedDate.Month, calculatedDate.Day, scheduledTime.Hours, scheduledTime.Minutes, 0, DateTimeKind.Local);
        }

        /// <summary>
        /// <see cref="ReminderFrequency"/> needs to be an available value, otherwise returns MinValue
        /// </summary>
        public static DateTime GetNextScheduleDate(this MaintenanceReminder reminder, DateTime referenceDate)
        {
            // Weekly cadences keep referenceDate's exact time and weekday; only the other cadences
            // go through the month and weekday calculation below.
            switch (reminder.Cadence)
            {
                case ReminderFrequency.OnceAWeek:
                    return referenceDate.AddDays(7);
                case ReminderFrequency.Every2Weeks:
                    return referenceDate.AddDays(14);
                default:
                    // Any cadence not matched below leaves referenceDate unchanged before the
                    // weekday search.
                    if (reminder.Cadence == ReminderFrequency.Every3Months)
                    {
                        referenceDate = referenceDate.AddMonths(3);
                    }
                    else if (reminder.Cadence == ReminderFrequency.Every6Months)
                    {
                        referenceDate = referenceDate.AddMonths(6);
                    }
                    else if (reminder.Cadence == ReminderFrequency.OnceAMonth)
                    {
                        referenceDate = referenceDate.AddMonths(1);
                    }
                    else if (reminder.Cadence == ReminderFrequency.OnceAYear)
                    {
                        referenceDate = referenceDate.AddYears(1);
                    }

                    // Starts from the first day of the resulting month, keeping referenceDate's
                    // hour and minute.
                    var date = new DateTime(referenceDate.Year, referenceDate.Month, 1, referenceDate.Hour, referenceDate.Minute, 0, DateTimeKind.Local);

                    var firstDateDayOfWeek = date.DayOfWeek;
                    var targetDayOfWeek = reminder.DayOfWeek;
                    var weekDays = 7;

                    var workWeek = GetStartWeek(reminder.DayOfWeek);

                    int daysToAdd = 0;

                    // An equal weekday adds no days, so the first matching weekday of the
                    // month is used.
                    if (targetDayOfWeek >= firstDateDayOfWeek)
                    {
                        daysToAdd = targetDayOfWeek - firstDateDayOfWeek;
                    }
                    else
                    {
                        // E.g. the month starts on Thursday (4) and the target is Tuesday (2): 7 -
                        // 4 + 2 = 5 days, so the 6th.
                        daysToAdd = weekDays - (int)firstDateDayOfWeek + (int)targetDayOfWeek;
                    }

                    // Then moves forward by whole weeks as returned by GetStartWeek, which depends
                    // on today rather than on referenceDate.
                    var calculatedDate = date.AddDays(daysToAdd).AddDays(weekDays * workWeek);

                    return calculatedDate;
            }
        }

        /// <summary>
        /// Counts whole weeks from the first Monday of the current month, or of the previous month
        /// when today comes before it, then adds one when the requested day falls later in the week
        /// than today, with Sunday first.
        /// </summary>
        public static int GetStartWeek(this DayOfWeek requestedDay)
        {
            DateTime today = DateTime.Now.Date;

            DateTime firstOfMonth = new DateTime(today.Year, today.Month, 1);


            // (8 - weekday) % 7 gives the days to the first Monday: a Sunday first gives 1, a
            // Monday first 0, a Saturday first 2.
            DateTime firstMonday = firstOfMonth.AddDays((8 - (int)firstOfMonth.DayOfWeek) % 7);

            if (firstMonday > today)
            {
                firstOfMonth = firstOfMonth.AddMonths(-1);
                firstMonday = firstOfMonth.AddDays((8 - (int)firstOfMonth.DayOfWeek) % 7);
            }

            var weekNumber = (today - firstMonday).Days / 7;

            if (requestedDay > DateTime.Now.DayOfWeek)
            {
                weekNumber = weekNumber + 1;

                // Only the incremented value wraps, back to 0 once it passes 3; e.g. today
                // Wednesday the 15th with the first Monday on the 6th gives 9 / 7 = 1, and a
                // Friday request makes it 2.
                if (weekNumber > 3)
                {
                    weekNumber = 0;
                }
            }

            return weekNumber;
        }
    }
}
