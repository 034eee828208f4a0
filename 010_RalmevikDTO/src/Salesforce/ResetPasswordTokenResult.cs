/*
 * Issued reset token with its login, email and lifetime in minutes.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ResetPasswordTokenResult
    {
        public string Email { get; set; }
        public int ExpiresInMinutes { get; set; }
        public string Login { get; set; }
        public string ResetToken { get; set; }
    }
}
