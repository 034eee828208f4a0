/*
 * Username and password pair plus a constant ID string.
 */
namespace Ralmevik.Core.Models
{
    public class RalmevikCredentials
    {
        public const string ID = "RalmevikCredentials";

        public string Username { get; set; }
        public string Password { get; set; }
    }
}
