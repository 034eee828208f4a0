/*
 * Paged list of Store records, with links and offsets like ResultBase but fixed to Store and
 * without Select.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class StoreResult
    {
        public int Count { get; set; }
        public List<Store> Data { get; set; }
        public string Next { get; set; }
        public string Previous { get; set; }
        public int Start { get; set; }
        public int Total { get; set; }
    }
}
