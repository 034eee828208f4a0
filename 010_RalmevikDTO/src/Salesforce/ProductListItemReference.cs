/*
 * Points to an entry in a product list, with its priority, the quantities wanted and purchased,
 * its visibility, and links to the product and the list.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ProductListItemReference
    {
        public ProductListItemReferenceTypeEnum Type { get; set; }
        public string Id { get; set; }

        public int Priority { get; set; }

        public ProductDetailsLink ProductDetailsLink { get; set; }

        public ProductListLink ProductList { get; set; }

        public bool Public { get; set; }

        public double PurchasedQuantity { get; set; }

        public double Quantity { get; set; }
    }
}
