namespace Ralmevik.Core.Interfaces
{
    using System.Threading.Tasks;
    using Ralmevik.Core.Models;
    using Ralmevik.Core.Tools.Enums;

    /// <summary>
    /// Application service.
    /// </summary>
    public interface IApplicationService
    {
        /// <summary>
        /// Initializes the app.
        /// </summary>
        /// <returns>The async.</returns>
        Task InitializeAsync();

        /// <summary>
        /// Requests the app review if needed.
        /// </summary>
        /// <returns>The app review if needed.</returns>
        Task RequestAppReviewIfNeeded();

        /// <summary>
        /// Checks the application version async.
        /// </summary>
        /// <returns>The application version async.</returns>
        Task<ApplicationVersionCheckModel> CheckApplicationVersionAsync();

        /// <summary>
        /// Prompts for notification.
        /// </summary>
        /// <returns>The for notification.</returns>
        Task PromptForNotification(System.Func<Task> showNotificationPrimer);
    }
}
