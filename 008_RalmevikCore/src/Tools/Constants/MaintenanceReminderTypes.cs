/*
 * Reminder type codes as string constants; AllTypes returns a fresh three-element array on every
 * read, so edits never persist.
 */
namespace Ralmevik.Core.Tools.Constants
{
    public static class MaintenanceReminderTypes
    {
        public const string CLEAN_FILER = "CLEAN_FILER";
        public const string TEST_WATER = "TEST_WATER";
        public const string CUSTOM = "CUSTOM";

        public static string[] AllTypes => new string[] { CLEAN_FILER, TEST_WATER, CUSTOM };
    }
}
