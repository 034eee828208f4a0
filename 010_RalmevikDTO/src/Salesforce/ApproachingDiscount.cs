/*
 * A discount a shipment is approaching: the condition threshold, the current merchandise total,
 * the discount, a promotion link, the shipment id with its shipping methods, and a type string.
 */
namespace Ralmevik.DTO.Salesforce
{
	using System.Collections.Generic;

	public class ApproachingDiscount
	{
		public double ConditionThreshold { get; set; }
		public Discount Discount { get; set; }
		public double MerchandiseTotal { get; set; }
		public PromotionLink PromotionLink { get; set; }
		public string ShipmentId { get; set; }
		public List<ShippingMethod> ShippingMethods { get; set; }
		public string Type { get; set; }
	}
}
