/*
 * One item in a public product list, with the full Product, its priority and a details link.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class PublicProductListItem
    {
        public string Id { get; set; }

        public int Priority { get; set; }

        public Product Product { get; set; }

        public ProductSimpleLink ProductDetailsLink { get; set; }
    }
}
