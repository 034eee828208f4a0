/*
 * Tag strings for two notification categories: recommendations and reminders.
 */
namespace Ralmevik.Core.Tools.Constants
{
    public static class NotificationTags
    {
        public const string RECOMENDATION = "recommendations";
        public const string REMINDERS = "reminders";
    }
}
