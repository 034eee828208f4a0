/*
 * Holds one product search hit: the product's id, name, type, price range, image, represented
 * products and variation attributes, plus brand and store availability from custom c_ fields.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class ProductSearchHit
    {
        public string Currency { get; set; }

        public string HitType { get; set; }

        public Image Image { get; set; }

        public string Link { get; set; }

        /// <summary>
        /// Orderable and the Prices values are nullable, so a missing value stays null. The plain
        /// Price and PriceMax fall back to 0.
        /// </summary>
        public bool? Orderable { get; set; }

        public double Price { get; set; }

        public double PriceMax { get; set; }

        public Dictionary<string, double?> Prices { get; set; }

        public string ProductId { get; set; }

        public string ProductName { get; set; }

        public ProductType ProductType { get; set; }

        public ProductRef RepresentedProduct { get; set; }

        public List<ProductRef> RepresentedProducts { get; set; }

        public List<VariationAttribute> VariationAttributes { get; set; }

        [JsonProperty("c_brand")]
        public string Brand { get; set; }

        [JsonProperty("c_availability")]
        public StoreAvailability StoreAvailability { get; set; }
    }
}
