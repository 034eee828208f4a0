using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Prisatix.MAUI.Native;

/// <summary>
/// Auto-tagging: a request that HttpHandler left untagged (no action open) is tagged with the
/// agent's request tag and timed here, with its url and status.
/// </summary>
internal class CustomHttpHandler(HttpMessageHandler innerHandler, AgentBase agent, ILogger logger) : DelegatingHandler(innerHandler)
{
    private readonly AgentBase agent = agent;
    private readonly ILogger logger = logger;

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var requestTagHeader = agent.GetRequestTagHeader();
        if (request.Headers.Contains(requestTagHeader))
        {
            return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
        }

        var url = request.RequestUri?.ToString() ?? "";
        var requestTag = agent.GetRequestTag(url);
        var webRequestTiming = agent.GetWebRequestTiming(requestTag, url);

        logger.Debug($"Auto tagging request to '{url}' with '{requestTag}'");
        request.Headers.Add(requestTagHeader, requestTag);

        webRequestTiming.StartWebRequestTiming();
        var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
        webRequestTiming.StopWebRequestTiming(url, (int)response.StatusCode, response.ReasonPhrase);

        return response;
    }
}
