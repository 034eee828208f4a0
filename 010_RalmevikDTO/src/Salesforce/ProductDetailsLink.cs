/*
 * Links to a product's detail resource, with its id, name, description and title.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ProductDetailsLink
    {
        public string Link { get; set; }

        public string ProductDescription { get; set; }

        public string ProductId { get; set; }

        public string ProductName { get; set; }

        public string Title { get; set; }
    }
}
