namespace Ralmevik.Core.Interfaces
{
    using System;
    using System.Threading.Tasks;
    using Ralmevik.Core.Models;
    using Ralmevik.Core.Tools.Enums;

    /// <summary>
    /// Platform setting section.
    /// </summary>
    public enum PlatformSettingSection
    {
        /// <summary>
        /// Selects which system settings screen OpenSettings shows.
        /// </summary>
        OperatingSystem,
        /// <summary>
        /// The app's own page in the system settings, where its permissions can be changed.
        /// </summary>
        ApplicationSettings,
        /// <summary>
        /// The location settings, for when geolocation is off and store search needs it.
        /// </summary>
        LocationServices
    }

    /// <summary>
    /// Notification status.
    /// </summary>
    public enum NotificationStatus
    {
        /// <summary>
        /// The user allowed notifications.
        /// </summary>
        Authorized,
        /// <summary>
        /// The user refused notifications, so the app cannot show its own prompt again and can only
        /// point to the settings.
        /// </summary>
        Denied,
        /// <summary>
        /// No answer has been given yet; this value is kept apart from Denied so callers can still
        /// ask.
        /// </summary>
        Undetermined
    }

    /// <summary>
    /// Platform service.
    /// </summary>
    public interface IPlatformService
    {
        /// <summary>
        /// Gets the notification status async.
        /// </summary>
        /// <returns>The notification status async.</returns>
        Task<NotificationStatus> GetNotificationStatusAsync();

        /// <summary>
        /// Opens the settings.
        /// </summary>
        /// <param name="settingSection">Setting section.</param>
        void OpenSettings(PlatformSettingSection settingSection);

        /// <summary>
        /// Navigates to location async.
        /// </summary>
        /// <returns>The to location async.</returns>
        /// <param name="latitude">Latitude.</param>
        /// <param name="longitude">Longitude.</param>
        /// <param name="addressName">Address name.</param>
        Task<NavigationResult> NavigateToLocationAsync(
            double latitude,
            double longitude,
            string addressName,
            Action noMapsInstalled=null);

        /// <summary>
        /// Opens the mail app.
        /// </summary>
        void OpenMailApp();

        /// <summary>
        /// Exits the app.
        /// </summary>
        void ExitApp();

        /// <summary>
        /// Sets the screen brightness.
        /// </summary>
        /// <param name="brightness">Brightness.</param>
        void SetScreenBrightness(float brightness);

        /// <summary>
        /// Restores the screen brightness.
        /// </summary>
        void RestoreScreenBrightness();

        /// <summary>
        /// Prompts the review app async.
        /// </summary>
        /// <returns>The review app async.</returns>
        Task PromptReviewAppAsync();

        /// <summary>
        /// Schedules the reminder.
        /// </summary>
        /// <returns>The reminder.</returns>
        /// <param name="reminder">Reminder.</param>
        Task ScheduleReminder(MaintenanceReminder reminder);

        /// <summary>
        /// Updates the reminder async.
        /// </summary>
        /// <returns>The reminder async.</returns>
        /// <param name="reminder">Reminder.</param>
        Task UpdateReminder(MaintenanceReminder reminder);

        /// <summary>
        /// Cancels the reminder async.
        /// </summary>
        /// <returns>The reminder async.</returns>
        /// <param name="reminder">Reminder.</param>
        Task RemoveReminder(MaintenanceReminder reminder);

        /// <summary>
        /// Gets the next trigger date async.
        /// </summary>
        /// <returns>The next trigger date async.</returns>
        /// <param name="reminder">Reminder.</param>
        Task<DateTime> GetNextTriggerDate(MaintenanceReminder reminder);

        /// <summary>
        /// Cancels all reminders async.
        /// </summary>
        /// <returns>The all reminders async.</returns>
        Task RemoveAllReminders();

        /// <summary>
        /// Gets a value indicating whether this instance is geolocation enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is geolocation enabled; otherwise, <c>false</c>.</value>
        bool IsGeolocationEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether this instance can send email.
        /// </summary>
        /// <value><c>true</c> if this instance can send email; otherwise, <c>false</c>.</value>
        bool CanSendEmail { get; }

        /// <summary>
        /// Determines whether this instance can make device payments.
        /// </summary>
        /// <returns><c>true</c> if this instance can make device payments; otherwise, <c>false</c>.</returns>
        bool CanMakeDevicePayments();

        /// <summary>
        /// Opens a local file, such as a downloaded document, in a browser view; the returned task
        /// finishes once it has been handed off.
        /// </summary>
        Task OpenFileInBrowserAsync(string filePath);
    }
}
