using Flurl.Http;
using Ralmevik.DTO.Salesforce;
using System.Net.Http;

namespace Ralmevik.SAL
{
    /// <summary>
    /// Http status code of 401
    /// This indicates the client must authenticate themselves to get the requested response.
    /// </summary>
    public class UnauthorizedException : ServerException
    {
        /// <summary>
        /// When working with social login, an UnauthorizedException might be thrown to indicate that the user
        /// authenticated with a social provider and the server returned an Unauthorized error because the user is 
        /// not (yet) registered. In that case, the exception must contain this property.
        /// </summary>
        public AuthTypeEnum AuthType { get; set; }

        /// <summary>
        /// Leaves Content and ErrorResponse null. AuthType keeps its default unless the thrower
        /// sets it.
        /// </summary>
        public UnauthorizedException(string message) : base(message)
        {
        }

        /// <summary>
        /// Body handling is inherited: Content is the raw body, and ErrorResponse is filled only
        /// when it parses.
        /// </summary>
        public UnauthorizedException(HttpRequestMessage request, HttpResponseMessage response, FlurlHttpException e, string content) : base(request, response, e, content)
        {
        }
    }
}
