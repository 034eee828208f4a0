/*
 * Describes one order line. Its id, name, quantity, price and image URL all bind as strings, so
 * quantity and price need parsing before any arithmetic.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO.Responses
{
    public class OrderItem
    {
        [JsonProperty("itemID")]
        public string ItemId { set; get; }

        [JsonProperty("item_name")]
        public string ItemName { set; get; }

        [JsonProperty("item_quantity")]
        public string ItemQuantity { set; get; }

        [JsonProperty("item_price")]
        public string ItemPrice { set; get; }

        [JsonProperty("item_image_url")]
        public string ItemImageUrl { set; get; }
    }
}
