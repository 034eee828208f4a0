using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
	/// <summary>
	/// Object to represent a Bonus Discount Line Item.
	/// </summary>
	public class BonusDiscountLineItem
	{
		/// <summary>
		/// Products eligible as bonus items for this discount, up to MaxBonusItems.
		/// </summary>
		public List<ProductDetailsLink> BonusProducts { get; set; }
		public string CouponCode { get; set; }
		public string Id { get; set; }
		public int MaxBonusItems { get; set; }
		public string PromotionId { get; set; }
	}
}
