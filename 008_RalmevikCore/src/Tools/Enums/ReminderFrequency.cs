/*
 * Reminder repeat intervals, ordered from weekly to yearly with implicit values 0 to 5. Each
 * Description attribute carries readable text, such as Once a Month for OnceAMonth.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Ralmevik.Core.Tools.Enums
{
    public enum ReminderFrequency
    {
        [Description("Once a Week")]
        OnceAWeek,
        [Description("Every 2 Weeks")]
        Every2Weeks,
        [Description("Once a Month")]
        OnceAMonth,
        [Description("Every 3 Months")]
        Every3Months,
        [Description("Every 6 Months")]
        Every6Months,
        [Description("Once a Year")]
        OnceAYear
    }
}
