/*
 * Extends BaseStore with store details for product availability: content, nickname, map address,
 * timezone, pickup and fulfilment flags, and location availability.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ProductStore : BaseStore
    {
        public string ContentAssetId { get; set; }
        /// <summary>
        /// ContentTop, ContentBottom and StoreHoursThreshold are typed as object, so they hold
        /// whatever JSON value arrives, without a fixed shape.
        /// </summary>
        public object ContentTop { get; set; }

        public object ContentBottom { get; set; }
        public string MapsFriendlyAddress { get; set; }
        public string StoreNickname { get; set; }
        public bool AvailableForInStorePickup { get; set; }
        public object StoreHoursThreshold { get; set; }
        public string StoreTimezone { get; set; }
        public bool EnableBopis { get; set; }
        public bool EnableSts { get; set; }
        public bool EnableOmni { get; set; }
        public LocationAvailability LocationAvailability { get; set; }
    }
}
