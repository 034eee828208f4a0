/*
 * Reminder kinds: TestWater, CleanFilter, or a Custom one.
 */
namespace Ralmevik.Core.Tools.Enums
{
    public enum ReminderType
    {
        TestWater,
        CleanFilter,
        Custom
    }
}
