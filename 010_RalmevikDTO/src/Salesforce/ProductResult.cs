/*
 * Wraps a list of products with the Count and Total figures from the response.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class ProductResult
    {
        public int Count { get; set; }

        public List<Product> Data { get; set; }

        public int Total { get; set; }
    }
}
