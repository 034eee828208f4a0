/*
 * Pairs a basket id with its customer id.
 */
namespace Ralmevik.DTO.Salesforce
{
	public class BasketReference
	{
		public string BasketId { get; set; }
		public string CustomerId { get; set; }
	}
}
