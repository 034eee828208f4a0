/*
 * Extra data attached to a service message: a quantity, a product, a coupon and restriction flags.
 */
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    public class FlashDetails
    {
        public float Quantity { get; set; }
        [JsonProperty("productId")]
        public string ProductId { get; set; }
        /// <summary>
        /// The short JSON keys map onto the state and zip restriction flags.
        /// </summary>
        [JsonProperty("sRestricted")]
        public bool StateRestricted { get; set; }
        [JsonProperty("zRestricted")]
        public bool ZipRestricted { get; set; }

        public CouponItem CouponItem { get; set; }
    }
}
