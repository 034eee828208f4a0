/*
 * Keeps a short customer summary, which FromCustomer builds from a full Customer.
 */
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    public class CustomerInfo
    {
        public string CFamilyStatus { get; set; }

        public string CustomerId { get; set; }

        public string CustomerName { get; set; }

        public string CustomerNo { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Copies four fields and leaves CustomerName null. c must be non-null.
        /// </summary>
        public static CustomerInfo FromCustomer(Customer c)
        {
            return new CustomerInfo
            {
                CFamilyStatus = c.CFamilyStatus,
                CustomerId = c.CustomerId,
                CustomerNo = c.CustomerNo,
                Email = c.Email
            };
        }
    }
}
