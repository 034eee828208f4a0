using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Droid.Services
{
    /// <summary>
    /// Reminder cadences the alarm code compares a reminder's ReminderFrequency with.
    /// </summary>
    public static class Cadence
    {
        /// <summary>
        /// Repeating once a week; every ReminderFrequency from here up repeats.
        /// </summary>
        public const ReminderFrequency Weekly = ReminderFrequency.OnceAWeek;
    }
}
