/*
 * Describes one recommended item with its id, link, name, descriptions, image, callout message and
 * recommendation type.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class Recommendation
    {
        public string CalloutMsg { get; set; }

        public Image Image { get; set; }

        public string LongDescription { get; set; }

        public string Name { get; set; }

        public RecommendationType RecommendationType { get; set; }

        public string RecommendedItemId { get; set; }

        public string RecommendedItemLink { get; set; }

        public string ShortDescription { get; set; }
    }
}
