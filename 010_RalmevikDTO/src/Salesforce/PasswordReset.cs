/*
 * Asks for a password reset, giving its type and the identification to reset by.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class PasswordReset
    {
        public PasswordResetTypeEnum Type { get; set; }
        public string Identification { get; set; }
    }
}
