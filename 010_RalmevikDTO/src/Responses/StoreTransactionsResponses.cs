/*
 * Returns a customer's id with that customer's store transactions, read from the customerID and
 * transactions keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Responses
{
    public class StoreTransactionsResponses
    {
        [JsonProperty("customerID")]
        public string CustomerId { get; set; }

        [JsonProperty("transactions")]
        public List<Transaction> Transactions { get; set; }
    }
}
