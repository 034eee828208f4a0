/*
 * Carries a customer's billing contact and address as strings. Active and Isdefault are strings,
 * not booleans, and StateId sits beside a full State object holding both name and code.
 */
namespace Ralmevik.DTO
{
    public class BillingProfile
    {
        public string Id { get; set; }

        public string CustomerId { get; set; }

        public string Active { get; set; }

        public string Isdefault { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string StateId { get; set; }

        public State State { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string Zip { get; set; }

        public string PhoneNumber { get; set; }
    }
}
