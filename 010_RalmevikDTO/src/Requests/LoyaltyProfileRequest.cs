using System;

namespace Ralmevik.DTO.Requests
{
    /// <summary>
    /// Capillary RELATE RELATE/CDP plugin GET profile request model
    /// </summary>
    public class LoyaltyProfileRequest
    {
        /// <summary>
        /// Identifies the member whose profile is requested, and the store and time the request is
        /// made.
        /// </summary>
        public string RelateId { get; set; }
        public DateTime TimeStamp { get; set; }
        public string Store { get; set; }

    }
}
