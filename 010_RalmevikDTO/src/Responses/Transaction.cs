using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Responses
{
    /// <summary>
    /// One in-store purchase of a customer, as listed by the store transaction query.
    /// </summary>
    public class Transaction
    {
        [JsonProperty("transactionID")]
        public string TransactionId { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("createdDate")]
        public DateTime CreatedDate { get; set; }

        [JsonProperty("storeID")]
        public string StoreId { get; set; }

        [JsonProperty("total")]
        public decimal Total { get; set; }

        [JsonProperty("orderItemList")]
        public List<TransactionItem> OrderItemList { get; set; }

        [JsonProperty("warning")]
        public List<string> Warning { get; set; }
    }

    /// <summary>
    /// One line of a store transaction.
    /// </summary>
    public class TransactionItem
    {
        [JsonProperty("Product_SKU")]
        public string Product_SKU { get; set; }

        [JsonProperty("Product_ProductCode")]
        public string Product_ProductCode { get; set; }

        [JsonProperty("quantity")]
        public decimal Quantity { get; set; }
    }
}
