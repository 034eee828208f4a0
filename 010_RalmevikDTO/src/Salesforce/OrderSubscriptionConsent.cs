/*
 * Carries an order's subscription consent flag from the c_subscriptionConsent key.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    public class OrderSubscriptionConsent
    {
        [JsonProperty("c_subscriptionConsent")]
        public bool SubscriptionConsent { get; set; }
    }
}
