/*
 * Client id and login sent for a trusted system sign-in.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class TrustedSystemAuthRequest
    {
        public string ClientId { get; set; }
        public string Login { get; set; }
    }
}
