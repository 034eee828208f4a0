/*
 * Cacheable user reminder with a kind, text and schedule. The constructor gives it a new GUID id
 * and fills title and body from Strings according to the reminder kind. JSON writes the enums as
 * names and skips DateLastCached and Enabled. Clone and the two comparison methods let callers
 * check whether a copy's text or its timing differs from another reminder.
 */
using System;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using MonkeyCache.FileStore;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ralmevik.Core.Models
{
    public class MaintenanceReminder : ICachedEntity<string>
    {
        public MaintenanceReminder(string userId, ReminderType type)
        {
            // GUID in "D" format, 36 characters with hyphens, so each construction gets its own
            // id.
            Id = Guid.NewGuid().ToString("D");
            UserId = userId;
            Type = type;
            // Any ReminderType other than these three leaves Title and Body null; Custom gets an
            // empty body.
            switch (type)
            {
                case ReminderType.TestWater:
                    Title = Strings.My_Water_Test_Reminder;
                    Body = Strings.It_s_time_to_test_your_pool_water_;
                    break;
                case ReminderType.CleanFilter:
                    Title = Strings.My_Filter_Cleaning_Reminder;
                    Body = Strings.It_s_time_to_clean_your_filter_;
                    break;
                case ReminderType.Custom:
                    Title = Strings.My_Custom_Reminder;
                    Body = string.Empty;
                    break;
            }
        }

        public string Id { get; set; }

        public string UserId { get; set; }

        public string Title { get; set; }

        public string Body { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ReminderType Type { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ReminderFrequency Cadence { get; set; }

        /// <summary>
        /// New reminders are set for 11:00 on Monday unless changed.
        /// </summary>
        public TimeSpan ScheduledTime { get; set; } = new TimeSpan(11, 0, 0);

        [JsonConverter(typeof(StringEnumConverter))]
        public DayOfWeek DayOfWeek { get; set; } = DayOfWeek.Monday;

        public DateTime NextTriggerDate { get; set; }

        [JsonIgnore]
        public DateTime DateLastCached { get; set; }

        /// <summary>
        /// Not serialized, so a reminder read back from JSON is disabled until Enabled is set
        /// again.
        /// </summary>
        [JsonIgnore]
        public bool Enabled { get; set; } = false;

        public MaintenanceReminder Clone()
        {
            // Shallow copy; every property is a string, enum, TimeSpan, DateTime or bool, so
            // editing the copy leaves the original alone.
            return (MaintenanceReminder)MemberwiseClone();
        }

        /// <summary>
        /// Invariant-culture, case-insensitive comparison of Title and Body only; a null other
        /// gives false.
        /// </summary>
        public bool IsSameContentAs(MaintenanceReminder other)
        {
            if (other is null)
                return false;

            else return Title.Equals(other.Title, StringComparison.InvariantCultureIgnoreCase) && Body.Equals(other.Body, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Compares day, time, cadence and Enabled but not NextTriggerDate, so reminders differing
        /// only in their next trigger count as the same time.
        /// </summary>
        public bool IsSameTimeAs(MaintenanceReminder other)
        {
            if (other is null)
                return false;

            else return DayOfWeek == other.DayOfWeek && ScheduledTime == other.ScheduledTime && Cadence == other.Cadence && Enabled == other.Enabled;
        }
    }
}
