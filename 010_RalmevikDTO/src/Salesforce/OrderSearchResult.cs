/*
 * Holds one page of order search results, echoing the request's query, sorts, selection and paging
 * next to the hits and the Next and Previous links.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class OrderSearchResult
    {
        public int Count { get; set; }

        public List<string> Expand { get; set; }

        public List<OrderSearchHit> Hits { get; set; }

        public string Next { get; set; }

        public string Previous { get; set; }

        public Query Query { get; set; }

        public string Select { get; set; }

        public List<Sort> Sorts { get; set; }

        public int Start { get; set; }

        public int Total { get; set; }

        /// <summary>
        /// Read from the literal JSON name db_start_record_, matching OrderSearchRequest.
        /// </summary>
        [JsonProperty("db_start_record_")]
        public int DbStartRecord { get; set; }
    }
}
