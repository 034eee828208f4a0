/*
 * Pairs one found order with its relevance score in a search result.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class OrderSearchHit
    {
        public Order Data { get; set; }

        public double Relevance { get; set; }
    }
}
