/*
 * A product line with name, SKU, id, image and web URLs, a float price and a quantity.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO
{
    public class Product
    {
        public string ProductName { get; set; }

        public string ProductSku { get; set; }

        public string ProductId { get; set; }

        public string ProductImageUrl { get; set; }

        public string ProductWebpageUrl { get; set; }

        public float ProductPrice { get; set; }

        public int ProductQuantity { get; set; }

        /// <summary>
        /// Computed and not serialized. It is true whenever ProductId is non-null, even if
        /// ProductId is empty.
        /// </summary>
        [JsonIgnore]
        public bool ProductStoreEligible => this.ProductId != null;
    }
}
