/*
 * Asks for a reset token for the given login.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ResetPasswordTokenRequest
    {
        public string Login { get; set; }
    }
}
