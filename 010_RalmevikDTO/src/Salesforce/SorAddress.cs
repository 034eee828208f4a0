/*
 * Binds one address object of the JSON payload onto string properties through Newtonsoft
 * attributes.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    /// <summary>
    /// Billing or shipping address of a smart-order-refill subscription.
    /// </summary>
    public class SorAddress
    {
        /// <summary>
        /// Keys are matched by the JsonProperty names, so renaming a property keeps the wire
        /// format; a key absent from the JSON leaves the property null.
        /// </summary>
        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("address1")]
        public string Address1 { get; set; }

        [JsonProperty("address2")]
        public string Address2 { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("stateCode")]
        public string StateCode { get; set; }

        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }

        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }
    }
}
