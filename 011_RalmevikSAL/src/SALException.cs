using System;
using System.Net;
using System.Net.Http;

namespace Ralmevik.SAL
{
    /// <summary>
    /// Base of every error the SAL raises. When it comes from an HTTP call it keeps the status code
    /// and the address that was called.
    /// </summary>
    public class SALException : Exception
    {
        public HttpStatusCode StatusCode { get; }

        public Uri Uri { get; }

        public HttpRequestMessage Request { get; }

        public HttpResponseMessage Response { get; }

        public SALException(string message) : base(message)
        {
        }

        public SALException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Without a response (a timeout) StatusCode stays 0.
        /// </summary>
        public SALException(HttpRequestMessage request, HttpResponseMessage response, Exception innerException, string message)
            : base(message ?? innerException?.Message, innerException)
        {
            Request = request;
            Response = response;
            Uri = request?.RequestUri;
            if (response != null)
            {
                StatusCode = response.StatusCode;
            }
        }
    }
}
