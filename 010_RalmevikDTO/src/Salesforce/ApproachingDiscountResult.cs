/*
 * Wraps a list of ApproachingDiscount entries.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
	public class ApproachingDiscountResult
	{
		public List<ApproachingDiscount> ApproachingDiscounts { get; set; }
	}
}
