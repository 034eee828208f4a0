/*
 * Links to a product list, with its type, name, title, description and whether it is public.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ProductListLink
    {
        public ProductListLinkTypeEnum Type { get; set; }

        public string Description { get; set; }

        public string Link { get; set; }

        public string Name { get; set; }

        public bool Public { get; set; }

        public string Title { get; set; }
    }
}
