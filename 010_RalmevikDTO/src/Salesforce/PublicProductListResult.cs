/*
 * Wraps links to public product lists with the Count and Total figures from the response.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class PublicProductListResult
    {
        public int Count { get; set; }

        public List<PublicProductListLink> Data { get; set; }

        public int Total { get; set; }
    }
}
