/*
 * Carries a customer profile: identity, contact and login details, addresses and saved payment
 * instruments. The login and visit timestamps are non-nullable, so a payload without them leaves
 * DateTime.MinValue, while Birthday and CreationDate stay null.
 */
using Ralmevik.DTO.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class Customer
    {
        public AuthTypeEnum AuthType { get; set; }

        public GenderEnum Gender { get; set; }

        /// <summary>
        /// Each address carries its own AddressId, and CustomerAddress equality compares only that
        /// id.
        /// </summary>
        public List<CustomerAddress> Addresses { get; set; }

        public DateTime? Birthday { get; set; }

        public string CFamilyStatus { get; set; }

        public string CompanyName { get; set; }

        public DateTime? CreationDate { get; set; }

        public string CustomerId { get; set; }

        public string CustomerNo { get; set; }

        public string Email { get; set; }

        public bool Enabled { get; set; }

        public string Fax { get; set; }

        public string FirstName { get; set; }

        public string JobTitle { get; set; }

        public DateTime LastLoginTime { get; set; }

        public DateTime LastModified { get; set; }

        public string LastName { get; set; }

        public DateTime LastVisitTime { get; set; }

        public string Login { get; set; }

        public string Note { get; set; }

        /// <summary>
        /// Each entry can be matched against a PaymentCard with CustomerPaymentInstrument.Equals.
        /// </summary>
        public List<CustomerPaymentInstrument> PaymentInstruments { get; set; }

        public string PhoneBusiness { get; set; }

        public string PhoneHome { get; set; }

        public string PhoneMobile { get; set; }

        public string PreferredLocale { get; set; }

        public DateTime PreviousLoginTime { get; set; }

        public DateTime PreviousVisitTime { get; set; }

        public string Salutation { get; set; }

        public string SecondName { get; set; }

        public string Suffix { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// The c_ prefixed JSON names are bound explicitly here, so renaming these properties does
        /// not change the wire format.
        /// </summary>
        [JsonProperty("c_relateCustomerID")]
        public string CRelateCustomerID { get; set; }

        [JsonProperty("c_defaultPickupStore")]
        public string CDefaultPickupStore { get; set; }
    }
}
