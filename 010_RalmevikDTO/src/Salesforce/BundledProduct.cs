/*
 * One bundled product: an id, the product, and a double quantity.
 */
namespace Ralmevik.DTO.Salesforce
{
	public class BundledProduct
	{
		public string Id { get; set; }
		public Product Product { get; set; }
		public double Quantity { get; set; }
	}
}
