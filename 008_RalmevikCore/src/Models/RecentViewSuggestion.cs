/*
 * Extends a search suggestion with product display data for a recently viewed item. It holds the
 * store, image, brand, name, a price range, prices per key (any of which may be null), store
 * availability, a sale price, and a part-product flag that defaults to false.
 */
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.Models {
    public class RecentViewSuggestion: SearchSuggestion {
        public Store store { get; set; }
        public string Image { get; set; }
        public string Brand { get; set; }
        public string ProductName { get; set; }
        public double Price { get; set; }
        public double PriceMax { get; set; }
        public Dictionary<string, double?> Prices { get; set; }
        public StoreAvailability StoreAvailability { get; set; }
        public double SalesPrice { get; set; }
        public bool IsPartProduct { get; set; } = false;
    }
}
