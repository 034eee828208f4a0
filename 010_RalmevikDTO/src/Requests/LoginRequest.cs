/*
 * Holds the email and password pair of a login attempt.
 */
namespace Ralmevik.DTO.Requests
{
    public class LoginRequest
    {
        public string Email { get; set; }
        public string Password { get; set; }
    }
}
