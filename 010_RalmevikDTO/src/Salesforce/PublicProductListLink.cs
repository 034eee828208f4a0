/*
 * Links to a public product list, with its name, title, description and type.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class PublicProductListLink
    {
        public string Description { get; set; }

        public string Link { get; set; }

        public string Name { get; set; }

        public string Title { get; set; }

        public ProductListLinkTypeEnum Type { get; set; }
    }
}
