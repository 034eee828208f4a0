/*
 * Describes an order search: the query, sorts, selected fields, expansions and the page to return.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class OrderSearchRequest
    {
        public int Count { get; set; }

        public List<string> Expand { get; set; }

        public Query Query { get; set; }

        public string Select { get; set; }

        public List<Sort> Sorts { get; set; }

        public int Start { get; set; }

        /// <summary>
        /// Written under the literal name db_start_record_ instead of the default naming.
        /// </summary>
        [JsonProperty("db_start_record_")]
        public int DbStartRecord { get; set; }
    }
}
