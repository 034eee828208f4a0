/*
 * Product suggestion with id, name, image, link, and a price as a double in the given currency.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class SuggestedProduct
    {
        public string Currency { get; set; }
        public Image Image { get; set; }
        public string Link { get; set; }
        public double Price { get; set; }
        public string ProductId { get; set; }
        public string ProductName { get; set; }
    }
}
