/*
 * Holds a postal address and formats it into display strings. Each of the three formatters returns
 * an empty string when Address_1 is null, whatever the other fields hold. FromCustomerAddress maps
 * a Salesforce CustomerAddress into this shape.
 */
using Ralmevik.DTO.Salesforce;
using System.Linq;
using System.Text;

namespace Ralmevik.DTO
{
    public class Address
    {
        public string Address_1 { get; set; }
        public string Address_2 { get; set; }
        public string City { get; set; }
        public string ZipCode { get; set; }
        public string State { get; set; }
        public string Country { get; set; }

        /// <summary>
        /// Joins Address_1 and a non-empty Address_2 with one space, so "12 Oak St" and "Apt 4"
        /// give "12 Oak St Apt 4". An Address_2 of only spaces is still appended here.
        /// </summary>
        public string GetFullStreet()
        {
            if (this.Address_1 == null)
            {
                return string.Empty;
            }

            StringBuilder streetValue = new StringBuilder();

            streetValue.Append(this.Address_1);

            if (!string.IsNullOrEmpty(this.Address_2))
            {
                streetValue.Append(" " + this.Address_2);   
            }

            return streetValue.ToString();
        }

        /// <summary>
        /// Starts from City and appends State and ZipCode, each after a space and only when
        /// non-empty, so "Ames", "IA", "50010" give "Ames IA 50010". The guard tests Address_1, not
        /// City.
        /// </summary>
        public string GetCityStateZip()
        {
            if (this.Address_1 == null)
            {
                return string.Empty;
            }

            StringBuilder csz = new StringBuilder();

            csz.Append(this.City);

            if (!string.IsNullOrEmpty(this.State)) 
            {
                csz.Append(" " + this.State);
            }

            if (!string.IsNullOrEmpty(this.ZipCode)) 
            {
                csz.Append(" " + this.ZipCode);
            }

            return csz.ToString();
        }

        /// <summary>
        /// Uses commas and appends City, State and ZipCode without checks. So "12 Oak St" in Ames,
        /// IA 50010 gives "12 Oak St, Ames, IA, 50010". An Address_2 of only whitespace is dropped
        /// here.
        /// </summary>
        public string GetStreetCityStateZip()
        {
            if (Address_1 == null)
            {
                return string.Empty;
            }

            StringBuilder address = new StringBuilder();

            address.Append(Address_1);

            if (!string.IsNullOrWhiteSpace(Address_2))
            {
                address.Append($", {Address_2}");
            }

            address.Append($", {City}");
            address.Append($", {State}");
            address.Append($", {ZipCode}");

            return address.ToString();
        }

        /// <summary>
        /// StateCode and PostalCode fill State and ZipCode, and Country is left null.
        /// </summary>
        public static Address FromCustomerAddress(CustomerAddress address) => new Address
        {
            Address_1 = address.Address1,
            Address_2 = address.Address2,
            City = address.City,
            State = address.StateCode,
            ZipCode = address.PostalCode,
        };
    }
}
