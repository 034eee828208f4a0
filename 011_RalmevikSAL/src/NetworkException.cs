/*
 * SALException subtype built either from a message alone, as BaseClient does when offline, or from
 * a request, response and inner exception.
 */
using System.Net.Http;

namespace Ralmevik.SAL
{
    public class NetworkException : SALException
    {
        public NetworkException(string message) : base(message)
        {
        }

        public NetworkException(HttpRequestMessage request, HttpResponseMessage response, System.Exception e, string message) : base(request, response, e, message)
        {
        }
    }
}
