/*
 * Field name plus SortOrderEnum direction for one sort key.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class Sort
    {
        public string Field { get; set; }
        public SortOrderEnum SortOrder { get; set; }
    }
}
