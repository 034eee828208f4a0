/*
 * Login, new password and the reset token that authorizes the change.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ResetPasswordRequest
    {
        public string Login { get; set; }
        public string NewPassword { get; set; }
        public string ResetToken { get; set; }
    }
}
