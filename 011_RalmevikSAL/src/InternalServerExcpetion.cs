/*
 * SALException subtype that keeps a response body, records it in Data under "ErrorResponse" and
 * tries to parse it into ErrorResponses.
 */
using Ralmevik.DTO.Responses;
using Flurl.Http;
using Newtonsoft.Json;
using System.Net.Http;

namespace Ralmevik.SAL
{
    public class InternalServerExcpetion : SALException
    {
        public string Content { get; }
        public ErrorResponses Errors { get; }

        public InternalServerExcpetion(string message) : base(message)
        {
        }

        public InternalServerExcpetion(HttpRequestMessage request, HttpResponseMessage response, FlurlHttpException e, string content) : base(request, response, e, null)
        {
            Content = content;

            if (content != null)
            {
                // Content and the Data entry are set before parsing, so a body that fails to parse
                // is still kept while Errors stays null, and the parse failure is swallowed.
                try
                {
                    Data["ErrorResponse"] = content;

                    var errorResponse = JsonConvert.DeserializeObject<ErrorResponses>(content);

                    Errors = errorResponse;
                }
                catch{ }
            }
        }
    }
}
