/*
 * Carries the new item quantity for a subscription under c_newQuantity.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO.Requests
{
    public class SubscriptionQuantityRequest
    {
        [JsonProperty("c_newQuantity")]
        public int Quantity { get; set; }
    }
}
