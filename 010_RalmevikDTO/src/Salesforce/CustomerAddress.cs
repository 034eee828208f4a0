/*
 * Represents a saved customer address and the read-only projections built from it. The constructor
 * gives each new address a fresh GUID id and the US country, and deserialization then overwrites
 * whatever the payload supplies. Equality follows AddressId only. FromOrderAddress turns an
 * order's address back into a saved one that has a new id.
 */
using Ralmevik.DTO.Enums;
using Newtonsoft.Json;
using System;

namespace Ralmevik.DTO.Salesforce
{
    public class CustomerAddress : IEquatable<CustomerAddress>
    {
        public CountryCodeEnum CountryCode { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string AddressId { get; set; }

        public string City { get; set; }

        public string CompanyName { get; set; }

        /// <summary>
        /// The private setter stops callers from changing the date, while [JsonProperty] still lets
        /// the serializer fill it. LastModified works the same way.
        /// </summary>
        [JsonProperty]
        public DateTime CreationDate { get; private set; }

        public string FirstName { get; set; }

        public string FullName { get; set; }

        public string JobTitle { get; set; }

        [JsonProperty]
        public DateTime LastModified { get; private set; }

        public string LastName { get; set; }

        public string Phone { get; set; }

        public string PostBox { get; set; }

        public string PostalCode { get; set; }

        public bool Preferred { get; set; }

        public string Salutation { get; set; }

        public string SecondName { get; set; }

        public string StateCode { get; set; }

        public string Suffix { get; set; }

        public string Suite { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Throws if other is null; the constructor always gives AddressId a value, but
        /// deserialization can overwrite it with null.
        /// </summary>
        // The names the checkout's address cells read an address by.
        [JsonIgnore] public string AddressFirstLine => Address1;
        [JsonIgnore] public string AddressSecondLine => Address2;
        /// <summary>
        /// Gives the enum name as text, so CountryCodeEnum.US gives "US".
        /// </summary>
        [JsonIgnore] public string Country => CountryCode.ToString();
        [JsonIgnore] public string State => StateCode;
        [JsonIgnore] public string FullPhone => Phone;
        /// <summary>
        /// These three are settable but ignored by the serializer, so they are never sent or read
        /// back.
        /// </summary>
        [JsonIgnore] public string Email { get; set; }
        [JsonIgnore] public string PhoneType { get; set; }
        [JsonIgnore] public string PhoneExtension { get; set; }

        /// <summary>
        /// Compares ids ignoring case under the invariant culture, so two addresses with different
        /// text but the same id are equal.
        /// </summary>
        public bool Equals(CustomerAddress other)
        {
            return AddressId.Equals(other.AddressId, StringComparison.InvariantCultureIgnoreCase);
        }

        public CustomerAddress()
        {
            // Format "D" is 32 hex digits in hyphenated groups, so every new instance has a
            // distinct id even if none is ever read from JSON.
            AddressId = Guid.NewGuid().ToString("D");
            CountryCode = CountryCodeEnum.US;
        }

        [JsonIgnore]
        public string CityStateZipString => City + ", " + StateCode + " " + PostalCode;

        [JsonIgnore]
        public string FullAddress => Address2 + " " + Address1;

        /// <summary>
        /// Copies the shared fields. OrderAddress.Id is not carried over, so the result keeps its
        /// newly generated AddressId, and Preferred stays false.
        /// </summary>
        public static CustomerAddress FromOrderAddress(OrderAddress address)
        {
            return new CustomerAddress()
            {
                CountryCode = address.CountryCode,
                Address1 = address.Address1,
                Address2 = address.Address2,
                City = address.City,
                CompanyName = address.CompanyName,
                FirstName = address.FirstName,
                FullName = address.FullName,
                JobTitle = address.JobTitle,
                LastName = address.LastName,
                Phone = address.Phone,
                PostBox = address.PostBox,
                PostalCode = address.PostalCode,
                Salutation = address.Salutation,
                SecondName = address.SecondName,
                StateCode = address.StateCode,
                Suffix = address.Suffix,
                Suite = address.Suite,
                Title = address.Title
            };
        }
    }
}
