/*
 * Refers to a product by id and link.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ProductRef
    {
        public string Id { get; set; }

        public string Link { get; set; }
    }
}
