/*
 * Suggested content that also names its parent category.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class SuggestedCategory : SuggestedContent
    {
        public string ParentCategoryName { get; set; }
    }
}
