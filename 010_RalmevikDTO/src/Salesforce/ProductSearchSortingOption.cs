/*
 * Names one sorting option for a product search by id and label.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ProductSearchSortingOption
    {
        public string Id { get; set; }

        public string Label { get; set; }
    }
}
