using Flurl.Http;
using System.Net.Http;

namespace Ralmevik.SAL
{
    /// <summary>
    /// Http status code of 422
    /// The server understands the content type of the request entity (hence a 415 Unsupported Media Type status code is inappropriate),
    /// and the syntax of the request entity is correct (thus a 400 Bad Request status code is inappropriate)
    /// but was unable to process the contained instructions.
    /// </summary>
    public class UnprocessableEntityException : ServerException
    {
        /// <summary>
        /// Adds no state. The body is parsed into ErrorResponse by ServerException, and the
        /// separate type lets callers catch this case on its own.
        /// </summary>
        public UnprocessableEntityException(HttpRequestMessage request, HttpResponseMessage response, FlurlHttpException e, string content) : base(request, response, e, content)
        {
        }
    }
}
