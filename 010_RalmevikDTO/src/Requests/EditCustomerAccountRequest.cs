/*
 * New first and last name, email and phone for an existing customer account.
 */
namespace Ralmevik.DTO.Requests
{
    public class EditCustomerAccountRequest
    {
        public string CustomerFname { get; set; }
        public string CustomerLname { get; set; }
        public string CustomerEmail { get; set; }
        public string CustomerPhone { get; set; }
    }
}
