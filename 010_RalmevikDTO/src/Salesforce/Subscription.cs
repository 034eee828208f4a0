/*
 * Models a customer record in JSON, using JsonProperty to map snake_case and underscore-prefixed
 * fields onto C# properties. Fields whose JSON names start with c_ hold the nested subscriptions,
 * account IDs, store transactions, reactivation data and several flags. A single deserialization
 * fills this object and its nested SorSubscription objects, each with its own name mapping and
 * StringEnumConverter enums.
 */
using Ralmevik.DTO.Responses;
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class Subscription
    {
        [JsonProperty("_v")]
        public string V { get; set; }

        [JsonProperty("_type")]
        public string Type { get; set; }

        [JsonProperty("_resource_state")]
        public string ResourceState { get; set; }

        [JsonProperty("auth_type")]
        public string AuthType { get; set; }

        /// <summary>
        /// Like the other DateTime properties here, it stays DateTime.MinValue when the field is
        /// missing.
        /// </summary>
        [JsonProperty("creation_date")]
        public DateTime CreationDate { get; set; }

        [JsonProperty("customer_id")]
        public string CustomerId { get; set; }

        [JsonProperty("customer_no")]
        public string CustomerNo { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        /// <summary>
        /// Kept as a number rather than an enum, so any integer in the payload is accepted as is.
        /// </summary>
        [JsonProperty("gender")]
        public int Gender { get; set; }

        [JsonProperty("last_login_time")]
        public DateTime LastLoginTime { get; set; }

        [JsonProperty("last_modified")]
        public DateTime LastModified { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        [JsonProperty("last_visit_time")]
        public DateTime LastVisitTime { get; set; }

        [JsonProperty("login")]
        public string Login { get; set; }

        [JsonProperty("phone_home")]
        public string PhoneHome { get; set; }

        [JsonProperty("previous_login_time")]
        public DateTime PreviousLoginTime { get; set; }

        [JsonProperty("previous_visit_time")]
        public DateTime PreviousVisitTime { get; set; }

        /// <summary>
        /// Each element is parsed with SorSubscription's own camelCase mapping. If the field is
        /// absent, the list stays null, not empty.
        /// </summary>
        [JsonProperty("c_SorSubscriptions")]
        public List<SorSubscription> SorSubscriptions { get; set; }

        /// <summary>
        /// Stays null when the field is absent, so check for null before iterating.
        /// </summary>
        [JsonProperty("c_arAccountIDs")]
        public List<string> ArAccountIDs { get; set; }

        [JsonProperty("c_arHasValidAccounts")]
        public bool ArHasValidAccounts { get; set; }

        [JsonProperty("c_brontoImported")]
        public bool BrontoImported { get; set; }

        [JsonProperty("c_defaultPickupStore")]
        public string DefaultPickupStore { get; set; }

        [JsonProperty("c_defaultStoreNickname")]
        public string DefaultStoreNickname { get; set; }

        [JsonProperty("c_enableMemberShipProgram")]
        public bool EnableMemberShipProgram { get; set; }

        [JsonProperty("c_hasActiveSubscriptions")]
        public bool HasActiveSubscriptions { get; set; }

        [JsonProperty("c_hasSmartOrderRefill")]
        public bool HasSmartOrderRefill { get; set; }

        [JsonProperty("c_hasSmartOrderRefillHistory")]
        public bool HasSmartOrderRefillHistory { get; set; }

        [JsonProperty("c_hasStandBySubscriptions")]
        public bool HasStandBySubscriptions { get; set; }

        [JsonProperty("c_relateCustomerID")]
        public string RelateCustomerID { get; set; }

        [JsonProperty("c_storeCustomerTransactions")]
        public List<Transaction> StoreCustomerTransactions { get; set; }

        /// <summary>
        /// Holds JSON as raw text that nothing here parses, so readers must deserialize the string
        /// themselves.
        /// </summary>
        [JsonProperty("c_waitListJson")]
        public string WaitListJson { get; set; }

        /// <summary>
        /// Unlike the waitlist field, this c_ value is bound to a typed object rather than kept as
        /// text.
        /// </summary>
        [JsonProperty("c_reactivateSubscriptionJson")]
        public ReactivateSubscription ReactivateSubscription { get; set; }

        /// <summary>
        /// The JSON name c_enableDeviceChargeBack maps to IsDeviceChargebackOn, the same property
        /// name that SorSubscription carries without any JsonProperty mapping.
        /// </summary>
        [JsonProperty("c_enableDeviceChargeBack")]
        public bool IsDeviceChargebackOn { get; set; }
    }
}
