/*
 * A message handler that tags requests and times them, but only while the agent reports an open
 * action. When AutoTag is set, the constructor puts a CustomHttpHandler between this handler and
 * the inner handler.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Prisatix.MAUI.Abstraction.Core;

namespace Prisatix.MAUI.Native;

internal class HttpHandler : DelegatingHandler
{
    private readonly ILogger logger;
    private readonly AgentBase agent;

    internal HttpHandler(HttpMessageHandler innerHandler, ILogger logger, AgentBase agent, HttpClientOptions httpClientOptions) :
        base(httpClientOptions.AutoTag
                ? new CustomHttpHandler(innerHandler, agent, logger)
                : innerHandler)
    {
        this.logger = logger;
        this.agent = agent;
    }

    /// <summary>
    /// Without an inner handler, a new HttpClientHandler ends the chain.
    /// </summary>
    internal HttpHandler(ILogger logger, AgentBase agent, HttpClientOptions httpClientOptions) :
        this(new HttpClientHandler(), logger, agent, httpClientOptions)
    {
    }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // With no open action, the request passes through with no header and no timing.
        if (!agent.IsActionOpen())
        {
            logger.Debug("No open unnamed action, skipping request tagging");
            return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
        }

        // url only required for path based service detection, which doesn't affect .Net requests as per now
        var url = "";
        // The tag and the timing both come from the same empty url, so the timing is tied to the
        // tag sent in the header.
        var requestTag = agent.GetRequestTag(url);
        var webRequestTiming = agent.GetWebRequestTiming(requestTag, url);

        logger.Debug($"Setting X-Prisatix-Test header to '{requestTag}'");
        request.Headers.Add("X-Prisatix-Test", requestTag);

        // Timing starts after the header is added, so it covers only the downstream send.
        webRequestTiming.StartWebRequestTiming();
        var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);

        webRequestTiming.StopWebRequestTiming();

        return response;
    }
}
