using System.Net.Http;

namespace Ralmevik.SAL
{
    /// <summary>
    /// Http error of 408
    /// Took to long to return request so service timed out 
    /// </summary>
    public class RequestTimeoutException : SALException
    {
        /// <summary>
        /// The message is always "Request Timeout". Not a ServerException, so it carries no body.
        /// </summary>
        public RequestTimeoutException(HttpRequestMessage request, HttpResponseMessage response, System.Exception e) : base(request, response, e, "Request Timeout")
        {
        }
    }
}
