/*
 * Hooks a global Flurl after-call handler that writes each finished request to the debug output,
 * unless its URL path matches an ignored entry. Each entry lists the verb and URL, the request
 * headers, the response headers and the request body. It then adds either the exception with the
 * response body or, on success, only the response content length.
 */
using Flurl;
using Flurl.Http;
using System.Text;

namespace Ralmevik.Core.Tools.Helpers;

public static class RequestLogger
{
    #region Fields
    private static List<String> _ignoredRequests = new();
    #endregion

    public static void Start(params string[] ignoredRequests)
    {
        // A null argument list becomes an empty list, so nothing is ignored; each call replaces
        // the previous list.
        _ignoredRequests = ignoredRequests?.ToList() ?? new List<string>();

        FlurlHttp.GlobalSettings.AfterCallAsync += async call =>
        {
            // Compares the path exactly and case-sensitively, so an entry "/api/cart" does not
            // skip "/api/cart/items" or "/API/cart".
            if (!_ignoredRequests.Any(x => call.Request.Url.Path == x))
            {
                var sb = new StringBuilder();
                sb.AppendLine($"{call.Request.Verb} {call.Request.Url}");
                // The Authorization header's value is masked as *** whatever the casing of its
                // name.
                sb.AppendLine($"Request Headers: \n{call.Request.Headers.ToDictionary(x => x.Name, x => string.Equals(x.Name, "Authorization", StringComparison.OrdinalIgnoreCase) ? "***" : x.Value).ToJson(true)}");
                if (call.Response != null)
                {
                    // Grouped by name first because repeated response headers would otherwise give
                    // duplicate dictionary keys; their values are joined with commas.
                    sb.AppendLine($"Response Headers: \n{call.Response.Headers.GroupBy(x => x.Name).ToDictionary(g => g.Key, g => string.Join(", ", g.Select(x => x.Value))).ToJson(true)}");
                }
                if (call.RequestBody != null)
                {
                    sb.AppendLine($"Request Body: {call.RequestBody}");
                }
                if (call.Exception != null) // Will contain additional info if response code was non-success e.g. 500
                {
                    sb.AppendLine($"Exception: {call.Exception}");
                    if (call.Response != null)
                    {
                        sb.AppendLine($"Response Body: {await call.Response.ResponseMessage.Content.ReadAsStringAsync()}");
                    }
                }
                else if (call.Response != null)
                {
                    sb.AppendLine($"Response Body: {call.Response.ResponseMessage.Content.Headers.ContentLength}");
                }
                System.Diagnostics.Debug.WriteLine(sb.ToString());
            }
        };
    }
}
