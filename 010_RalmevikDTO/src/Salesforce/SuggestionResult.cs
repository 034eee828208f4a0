/*
 * Search suggestions for a query, split into brand, category, content, custom and product groups
 * that share the Suggestion shape.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class SuggestionResult
    {
        public Suggestion BrandSuggestions { get; set; }
        public Suggestion CategorySuggestions { get; set; }
        public Suggestion ContentSuggestions { get; set; }
        public Suggestion CustomSuggestions { get; set; }
        public Suggestion ProductSuggestions { get; set; }
        public string Query { get; set; }
    }
}
