/*
 * Holds the custom basket fields sent in a partial basket update, each mapped to a c_ JSON name:
 * perk coupon codes, an authorized pickup person and a store pickup contact.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class PatchBasket
    {
        /// <summary>
        /// Any IEnumerable of codes is written as a JSON array, and a null one is written as null.
        /// </summary>
        [JsonProperty("c_perkCouponCodes")]
        public IEnumerable<string> PerkCouponCodes { get; set; }
        [JsonProperty("c_authorizedPickupPersonEmail")]
        public string AuthorizedPickupPersonEmail { get; set; }
        [JsonProperty("c_authorizedPickupPersonFirstName")]
        public string AuthorizedPickupPersonFirstName { get; set; }
        [JsonProperty("c_authorizedPickupPersonLastName")]
        public string AuthorizedPickupPersonLastName { get; set; }
        [JsonProperty("c_authorizedPickupPersonPhone")]
        public string AuthorizedPickupPersonPhone { get; set; }
        /// <summary>
        /// The StorePickupPerson properties map to c_storePickupContact keys, so their JSON names
        /// differ from the property names.
        /// </summary>
        [JsonProperty("c_storePickupContactEmail")]
        public string StorePickupPersonEmail { get; set; }
        [JsonProperty("c_storePickupContactFirstName")]
        public string StorePickupPersonFirstName { get; set; }
        [JsonProperty("c_storePickupContactLastName")]
        public string StorePickupPersonLastName { get; set; }
        [JsonProperty("c_storePickupContactPhone")]
        public string StorePickupPersonPhone { get; set; }
    }
}
