/*
 * A product item that also records its option id and option value id.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class OptionItem : ProductItem
    {
        public string OptionId { get; set; }

        public string OptionValueId { get; set; }
    }
}
