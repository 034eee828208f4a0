/*
 * Request body posted to validate a water-test membership. It identifies the account, the
 * subscription, the email address and the device, and it adds a timestamp.
 */
using System;

namespace Ralmevik.DTO.Requests
{
    /// <summary>
    /// WaterTest Membership Validation post request body
    /// </summary>
    public class WaterTestMembershipValidationRequest
    {
        /// <summary>
        /// The nested enum lists the two outcomes, processed and denied.
        /// </summary>
        public enum WaterTestEvent
        {
            WT_Processed,
            WT_Denied
        }

        public string EventResult { get; set; }
        public string RelateId { get; set; }
        public string SubscriptionId { get; set; }
        public string EmailAddress { get; set; }
        public string DeviceSerial { get; set; }
        public string DeviceFriendlyName { get; set; }
        public string GUID { get; set; }
        public string UUID { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so it holds DateTime.MinValue if it is never set.
        /// </summary>
        public DateTime TimeStamp { get; set; }
    }
}
