/*
 * Carries the current password and the new one for a password change.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class PasswordChangeRequest
    {
        public string CurrentPassword { get; set; }
        public string Password { get; set; }
    }
}
