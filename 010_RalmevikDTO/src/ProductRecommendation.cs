/*
 * A recommended product's id, SKU, name, image URL, float price and web URL.
 */
namespace Ralmevik.DTO
{
    public class ProductRecommendation
    {
        public string ProductId { get; set; }
        public string Sku { get; set; }
        public string Name { get; set; }
        public string ImageUrl { get; set; }
        public float Price { get; set; }
        public string ProductWebUrl { get; set; }
    }
}
