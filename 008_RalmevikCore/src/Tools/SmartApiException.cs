using System;

namespace Ralmevik.Core.Tools
{
    /// <summary>
    /// Kinds of failure the checkout address screens tell apart.
    /// </summary>
    public enum ErrorTypes
    {
        /// <summary>The ZIP code is outside the area the store serves.</summary>
        ZipCodeOutOfService
    }

    /// <summary>
    /// A failed request that names its kind of failure.
    /// </summary>
    public class SmartApiException : Exception
    {
        public SmartApiException(ErrorTypes errorCode, string message = null) : base(message ?? errorCode.ToString())
        {
            ErrorCode = errorCode;
        }

        public ErrorTypes ErrorCode { get; }
    }
}
