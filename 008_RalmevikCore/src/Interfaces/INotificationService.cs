namespace Ralmevik.Core.Interfaces
{
    /// <summary>
    /// On service state change delegate.
    /// </summary>
    public delegate void OnServiceStateChangeDelegate();

    /// <summary>
    /// Notification service.
    /// </summary>
    public interface INotificationService
    {
        /// <summary>
        /// Sets the location tracking enabled.
        /// </summary>
        /// <param name="enabled">If set to <c>true</c> enabled.</param>
        void SetLocationTrackingEnabled(bool enabled);

        /// <summary>
        /// Registers for push notifications.
        /// </summary>
        /// <param name="register">If set to <c>true</c> register.</param>
        void RegisterForPushNotifications(bool register);

        /// <summary>
        /// Sets the reminder named user.
        /// </summary>
        /// <param name="id">Identifier.</param>
        void SetReminderNamedUser(string id);

        /// <summary>
        /// Gets the notification channel identifier.
        /// </summary>
        /// <returns>The notification channel identifier.</returns>
        string GetNotificationChannelId();

        /// <summary>
        /// Toggles the name of the notification tag.
        /// </summary>
        /// <param name="isOn">If set to <c>true</c> is on.</param>
        /// <param name="tag">Tag.</param>
        void ToggleNotificationTagName(bool isOn, string tag);
    }
}
