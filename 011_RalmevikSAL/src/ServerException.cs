using Ralmevik.DTO.Responses;
using System.Net.Http;
using Flurl.Http;
using Newtonsoft.Json;

namespace Ralmevik.SAL
{
    /// <summary>
    /// A 4xx or 5xx HTTP error occured
    /// </summary>
    public class ServerException : SALException
    {
        /// <summary>
        /// json formatted string from the api that contains the responses error code and human readable description along with other information
        /// </summary>
        public ErrorResponse ErrorResponse { get; private set; }

        public string Content { get; private set; }

        public ServerException(string message) : base(message)
        {
        }

        /// <summary>
        /// The message is taken from the Flurl exception. The raw body goes into Data before
        /// parsing, so it is recorded even when parsing fails. ErrorResponse stays null for a null
        /// or unparsable body, because parse errors are swallowed.
        /// </summary>
        public ServerException(HttpRequestMessage request, HttpResponseMessage response, FlurlHttpException e, string content) : base(request, response, e, e.Message)
        {
            Content = content;

            if (content != null)
            {
                try
                {
                    Data["ErrorResponse"] = content;

                    var errorResponse = JsonConvert.DeserializeObject<ErrorResponse>(content);

                    ErrorResponse = errorResponse;
                }
                catch{ }
            }
        }
    }

    /// <summary>
    /// Adds nothing to ServerException and exists so callers can catch it by type.
    /// </summary>
    public class ForbiddenExeption : ServerException
    {
        public ForbiddenExeption(HttpRequestMessage request, HttpResponseMessage response, FlurlHttpException e, string content) : base(request, response, e, content)
        {
        }
    }
}
