/*
 * Holds an address as stored on an order, with display strings derived from its parts and a
 * converter from a saved customer address.
 */
using Ralmevik.DTO.Enums;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    public class OrderAddress
    {
        public CountryCodeEnum CountryCode { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string CompanyName { get; set; }

        public string FirstName { get; set; }

        public string FullName { get; set; }

        public string Id { get; set; }

        public string JobTitle { get; set; }

        public string LastName { get; set; }

        public string Phone { get; set; }

        public string PostBox { get; set; }

        public string PostalCode { get; set; }

        public string Salutation { get; set; }

        public string SecondName { get; set; }

        public string StateCode { get; set; }

        public string Suffix { get; set; }

        public string Suite { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Formats the address as city, a comma, the state, a space, then the postal code. Null
        /// parts become empty text.
        /// </summary>
        [JsonIgnore]
        public string CityStateZipString => City + ", " + StateCode + " " + PostalCode;

        /// <summary>
        /// Puts Address1 first: "12 Main St" and "Apt 4" give "12 Main St Apt 4". A null Address2
        /// leaves a trailing space.
        /// </summary>
        [JsonIgnore]
        public string FullAddress => Address1 + " " + Address2;

        /// <summary>
        /// Copies the shared fields one by one. Id stays null, and the source's AddressId,
        /// Preferred and serializer-ignored fields are dropped. address must be non-null.
        /// </summary>
        public static OrderAddress FromCustomerAddress(CustomerAddress address)
        {
            return new OrderAddress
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
