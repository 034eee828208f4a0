/*
 * Builds request objects from client data. A Customer becomes an edit-account request carrying
 * only its first and last name, phone and email. Three password strings become a change-password
 * request.
 */
using Ralmevik.DTO.Requests;

namespace Ralmevik.DTO
{
    public static class DtoExtensions
    {
        public static EditCustomerAccountRequest AsRequest(this Customer customer) => new EditCustomerAccountRequest
        {
            CustomerFname = customer.CustomerFname,
            CustomerLname = customer.CustomerLname,
            CustomerPhone = customer.CustomerPhone,
            CustomerEmail = customer.CustomerEmail,
        };

        /// <summary>
        /// Not an extension method: it is called as DtoExtensions.AsRequest with no receiver. It
        /// passes the values through unchanged and does not compare password with confirmation.
        /// </summary>
        public static ChangePasswordRequest AsRequest(string current, string newPassword, string confirmation) => new ChangePasswordRequest
        {
            CurrentPassword = current,
            Password = newPassword,
            PasswordConfirmation = confirmation,
        };
    }
}
