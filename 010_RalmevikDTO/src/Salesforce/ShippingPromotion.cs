/*
 * A promotion shown on a shipping method: callout text, link, id and name.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ShippingPromotion
    {
        public string CalloutMsg { get; set; }
        public string Link { get; set; }
        public string PromotionId { get; set; }
        public string PromotionName { get; set; }
    }
}
