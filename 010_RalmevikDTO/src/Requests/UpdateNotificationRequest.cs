/*
 * Says whether the notification with the given id is enabled.
 */
namespace Ralmevik.DTO.Requests
{
    public class UpdateNotificationRequest
    {
        public string Id { get; set; }
        public bool IsEnabled { get; set; }
    }
}
