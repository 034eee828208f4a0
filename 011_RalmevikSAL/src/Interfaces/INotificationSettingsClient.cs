/*
 * Reads notification settings, and switches a single notification on or off by id.
 */
namespace Ralmevik.SAL.Interfaces
{
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO.Responses;

    public interface INotificationSettingsClient
    {
        Task<NotificationsResponse> GetNotificationSettings(CancellationToken token = default(CancellationToken));

        /// <summary>
        /// The returned Task carries no value, so callers must call GetNotificationSettings again
        /// to see the new state.
        /// </summary>
        Task UpdateNotificationSettings(string notificationId, bool isEnable, CancellationToken token = default(CancellationToken));
    }
}
