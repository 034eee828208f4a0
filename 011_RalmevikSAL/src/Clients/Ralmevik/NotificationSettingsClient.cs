/*
 * Reads and changes notification settings on the backend whose base address is
 * configuration.BaseBoomiUrl, handed to the RalmevikClient base. Both methods use
 * EndpointDefinitions.NotificationSettings. The read is a GET with no segments, query or body, and
 * the update is a POST.
 */
namespace Ralmevik.SAL.Clients.Ralmevik
{
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    using global::Ralmevik.DTO.Responses;
    using global::Ralmevik.SAL.Interfaces;

    public class NotificationSettingsClient : RalmevikClient, INotificationSettingsClient
    {
        public NotificationSettingsClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, IConnectionStatusProvider connectionStatusProvider) : base(
            configuration.BaseBoomiUrl, configuration, secureStorage, connectionStatusProvider)
        {
        }

        public Task<NotificationsResponse> GetNotificationSettings(CancellationToken token = default(CancellationToken))
        {
            return RequestDataAsync<NotificationsResponse>(
                EndpointDefinitions.NotificationSettings,
                HttpMethod.Get, null, null, null, token);
        }

        public Task UpdateNotificationSettings(string notificationId, bool isEnable, CancellationToken token = default(CancellationToken))
        {
            // The notification id becomes the only path segment, and the anonymous object {
            // IsEnable } is the request body. This overload returns a Task with no result value.
            return RequestDataAsync(
                EndpointDefinitions.NotificationSettings,
                HttpMethod.Post, new [] {notificationId}, null, new { IsEnable = isEnable }, token);
        }
    }
}
