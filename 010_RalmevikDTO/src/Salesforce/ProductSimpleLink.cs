/*
 * A link with a title, used as a product list's items link and as an item's details link.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ProductSimpleLink
    {
        public string Link { get; set; }

        public string Title { get; set; }
    }
}
