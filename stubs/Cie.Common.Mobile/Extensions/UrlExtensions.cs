// Stand-in for the in-house helper library's URL helpers (Cie.Common.Mobile.Extensions): append
// path segments and query values to a Flurl Url in one call.
using System.Collections.Generic;
using Flurl;

namespace Cie.Common.Mobile.Extensions
{
    public static class UrlExtensions
    {
        /// <summary>
        /// Appends each non-empty segment in order, then each query value; a null value is left out.
        /// </summary>
        public static Url AppendPathAndQuery(this Url url, IEnumerable<string> pathSegments, Dictionary<string, string> queryParameters)
        {
            if (pathSegments != null)
            {
                foreach (var segment in pathSegments)
                {
                    if (!string.IsNullOrEmpty(segment))
                    {
                        url.AppendPathSegment(segment);
                    }
                }
            }

            if (queryParameters != null)
            {
                foreach (var pair in queryParameters)
                {
                    url.SetQueryParam(pair.Key, pair.Value);
                }
            }

            return url;
        }
    }
}
