/*
 * Holds one subscription record as exchanged in JSON, with JsonProperty mapping camelCase names
 * onto the C# properties. Status goes through SubscriptionStatusEnum's string values. The record
 * nests products, billing and shipping addresses and card details. Subscription carries a list of
 * these under c_SorSubscriptions, so they are filled when that payload is deserialized.
 */
using Ralmevik.DTO.Constants;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class SorSubscription
    {

        [JsonProperty("subscriptionID")]
        public string SubscriptionId { get; set; }

        [JsonProperty("originalSubscriptionID")]
        public string OriginalSubscriptionId { get; set; }

        [JsonProperty("originalOrder")]
        public string OriginalOrder { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("renewal")]
        public bool Renewal { get; set; }

        /// <summary>
        /// Reads and writes the lowercase EnumMember text; for example, "cardexpired" becomes
        /// CardExpired.
        /// </summary>
        [JsonProperty("status")]
        public SubscriptionStatusEnum Status { get; set; }

        [JsonProperty("customerNo")]
        public string CustomerNo { get; set; }

        [JsonProperty("creationDate")]
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// DateTime is not nullable, so when the field is absent the value stays DateTime.MinValue
        /// rather than null, and a missing date cannot be told apart from that value.
        /// </summary>
        [JsonProperty("nextRefill")]
        public DateTime NextRefillDate { get; set; }

        [JsonProperty("lastRefillDate")]  
        public DateTime LastRefillDate { get; set; }

        [JsonProperty("validUntil")]
        public DateTime ValidUntil { get; set; } 

        [JsonProperty("cardExpirationDate")]
        public DateTime CardExpirationDate { get; set; }

        [JsonProperty("creditCardToken")]
        public string CreditCardToken { get; set; }

        [JsonProperty("lastUpdate")]
        public DateTime LastUpdate { get; set; }

        [JsonProperty("products")]
        public List<SorProduct> Products { get; set; }

        [JsonProperty("billingAddress")]
        public SorAddress BillingAddress { get; set; }

        [JsonProperty("shippingAddress")]
        public SorAddress ShippingAddress { get; set; }

        [JsonProperty("cardInfo")]
        public SorCardInfo CardInfo { get; set; }

        [JsonProperty("noOfPauses")]
        public int NoOfPauses { get; set; }

        [JsonProperty("noOfSkips")]
        public int NoOfSkips { get; set; }

        [JsonProperty("hideSkipUnskip")]
        public bool HideSkipUnSkip { get; set; }

        /// <summary>
        /// Nullable, so an absent or null field stays null, which is distinct from an explicit
        /// false.
        /// </summary>
        [JsonProperty("eligibleToUnskip")]
        public bool? EligibleToUnskip { get; set; }

        /// <summary>
        /// Without JsonProperty, Newtonsoft uses the property name as written, here "shouldShow";
        /// the same holds for IsDeviceChargebackOn below.
        /// </summary>
        public bool shouldShow { get; set; }

        public bool IsDeviceChargebackOn { get; set; }

        [JsonProperty("pausedDate")]
        public DateTime PausedDate { get; set; }

        /// <summary>
        /// An int defaults to 0 when the field is absent, so 0 means no month was supplied.
        /// </summary>
        [JsonProperty("cardExpMonth")]
        public int CardExpMonth { get; set; }

        [JsonProperty("cardExpYear")]
        public int CardExpYear { get; set; }

        [JsonProperty("skipDate")]
        public DateTime SkipDate { get; set; }
    }
}
