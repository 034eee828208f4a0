/*
 * Request body for querying store transactions: a query string plus a sort that names the
 * attribute to order by and its direction, both as free text.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO.Requests
{
    public class StoreTransactionRequest
    {
        [JsonProperty("Query")]
        public string Query { get; set; }

        [JsonProperty("Sort")]
        public StoreTransactionRequestSort Sort { get; set; }
    }

    public class StoreTransactionRequestSort
    {
        [JsonProperty("Attribute")]
        public string Attribute { get; set; }

        [JsonProperty("Direction")]
        public string Direction { get; set; }
    }
}
