/*
 * Describes a promotion on a product, with its callout message, link and promotional price.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ProductPromotion
    {
        public string CalloutMsg { get; set; }

        public string Link { get; set; }

        public string PromotionId { get; set; }

        public double PromotionalPrice { get; set; }
    }
}
