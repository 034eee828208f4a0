using Flurl.Http;
using System.Net.Http;

namespace Ralmevik.SAL
{
    /// <summary>
    /// Http Status code of 404, can't find the requested page from the api
    /// </summary>
    public class NotFoundException : ServerException
    {
        /// <summary>
        /// Behaves exactly like ServerException and is distinct only so it can be caught by type.
        /// </summary>
        public NotFoundException(HttpRequestMessage request, HttpResponseMessage response, FlurlHttpException e, string content) : base(request, response, e, content)
        {
        }
    }
}
