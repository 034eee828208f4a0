/*
 * Envelope for the list of notifications under the Notifications property.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Responses
{
    public class NotificationsResponse
    {
        public List<Notification> Notifications { get; set; }
    }
}
