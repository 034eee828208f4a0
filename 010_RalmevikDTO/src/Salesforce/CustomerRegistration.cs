/*
 * Pairs a new customer's profile with the chosen password.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class CustomerRegistration
    {
        public Customer Customer { get; set; }

        public string Password { get; set; }
    }
}
