/*
 * A list of baskets with a total count.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
	public class BasketsResult
	{
		public List<Basket> Baskets { get; set; }
		public int Total { get; set; }
	}
}
