/*
 * Availability at one location. NextAvailabilityDate may be null, while PickupDate is kept as
 * plain text.
 */
using System;

namespace Ralmevik.DTO.Salesforce
{
    public class LocationAvailability
    {
        public DateTime? NextAvailabilityDate { get; set; }

        public double Quantity { get; set; }

        public double QuantityInStore { get; set; }

        public string StockStatus { get; set; }

        public string PickupDate { get; set; }
    }
}
