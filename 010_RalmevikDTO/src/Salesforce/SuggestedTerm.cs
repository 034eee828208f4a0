/*
 * One suggested term with flags saying whether it was completed, corrected or matched exactly.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class SuggestedTerm
    {
        public bool Completed { get; set; }
        public bool Corrected { get; set; }
        public bool ExactMatch { get; set; }
        public string Value { get; set; }
    }
}
