/*
 * A SALException that carries only a message, with no request or response attached.
 */
namespace Ralmevik.SAL
{
    public class InvalidPoolProfilesException : SALException
    {
        public InvalidPoolProfilesException(string message) : base(message)
        {
        }
    }
}
