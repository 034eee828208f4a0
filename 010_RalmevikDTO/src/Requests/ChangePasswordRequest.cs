/*
 * Carries the current password, the new one and its repeated confirmation.
 */
namespace Ralmevik.DTO.Requests
{
    public class ChangePasswordRequest
    {
        public string CurrentPassword { get; set; }
        public string Password { get; set; }
        public string PasswordConfirmation { get; set; }
    }
}
