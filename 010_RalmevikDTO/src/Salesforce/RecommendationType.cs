/*
 * Pairs a recommendation type's numeric value with its display text.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class RecommendationType
    {
        public string DisplayValue { get; set; }

        public int Value { get; set; }
    }
}
