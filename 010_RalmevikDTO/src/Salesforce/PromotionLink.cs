/*
 * Links to a promotion by id, with its name, title and callout message.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class PromotionLink
    {
        public string CalloutMsg { get; set; }

        public string Link { get; set; }

        public string Name { get; set; }

        public string PromotionId { get; set; }

        public string Title { get; set; }
    }
}
