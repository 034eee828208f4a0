/*
 * Wraps the items of a public product list with Count and Total figures.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class PublicProductListItemResult
    {
        public int Count { get; set; }

        public List<PublicProductListItem> Data { get; set; }

        public int Total { get; set; }
    }
}
