/*
 * Fields for a new account: names, email, password and its confirmation, phone number and
 * MyStoreId, all as strings.
 */
namespace Ralmevik.DTO.Requests
{
    public class RegistrationRequest
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string PasswordConfirmation { get; set; }
        public string PhoneNumber { get; set; }
        public string MyStoreId { get; set; }
    }
}
