/*
 * Id, link and name of one suggestion; base type for category suggestions.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class SuggestedContent
    {
        public string Id { get; set; }
        public string Link { get; set; }
        public string Name { get; set; }
    }
}
