/*
 * A suggested phrase with a flag for an exact match.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class SuggestedPhrase
    {
        public bool ExactMatch { get; set; }
        public string Phrase { get; set; }
    }
}
