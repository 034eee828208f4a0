/*
 * One suggestion group; brands and custom suggestions are plain strings while categories, content,
 * products, phrases and terms carry typed records.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class Suggestion
    {
        public List<string> Brands { get; set; }
        public List<SuggestedCategory> Categories { get; set; }
        public List<SuggestedContent> Content { get; set; }
        public List<string> CustomSuggestions { get; set; }
        public List<SuggestedProduct> Products { get; set; }
        public List<SuggestedPhrase> SuggestedPhrases { get; set; }
        public List<SuggestedTerms> SuggestedTerms { get; set; }
    }
}
