/*
 * Holds an access token with its scope, type and expiry, all kept as strings.
 */
namespace Ralmevik.DTO.Demandware
{
    public class DemandWareToken
    {
        public string AccessToken { set; get; }
        public string Scope { set; get; }
        public string TokenType { set; get; }
        public string ExpiresIn { set; get; }
    }
}
