/*
 * Wraps a list of promotions with the Count and Total figures from the response.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class PromotionResult
    {
        public int Count { get; set; }

        public List<Promotion> Data { get; set; }

        public int Total { get; set; }
    }
}
