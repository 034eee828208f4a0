using Newtonsoft.Json;
using System.Net.Http;

namespace Ralmevik.SAL
{
    /// <summary>
    /// The json data returned from the api did not match the requested data contract
    /// </summary>
    public class DataContractException : SALException
    {
        /// <summary>
        /// The message gets a fixed prefix before the JSON error text. No body is kept, and since
        /// this is not a ServerException, catches for ServerException miss it.
        /// </summary>
        public DataContractException(HttpRequestMessage request, HttpResponseMessage response, JsonException e) : base(request, response, e, "API Data Contract Mismatch Error: " + e.Message)
        {
        }
    }
}
