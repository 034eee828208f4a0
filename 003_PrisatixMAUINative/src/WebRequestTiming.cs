/*
 * Wraps a native timing binding. Each call is logged at debug level, then forwarded to the binding
 * with its arguments unchanged.
 */
using Prisatix.MAUI.Abstraction.Core;

namespace Prisatix.MAUI.Native;

internal class WebRequestTiming(ILogger logger, IWebRequestTimingBinding webRequestTimingBinding) : IWebRequestTiming
{
    private readonly IWebRequestTimingBinding webRequestTimingBinding = webRequestTimingBinding;
    private readonly ILogger logger = logger;

	/// <summary>
	/// A start should be followed by exactly one of the stop overloads on the same instance.
	/// </summary>
	public void StartWebRequestTiming()
	{
        logger.Debug("Starting web request timing");
		webRequestTimingBinding.StartWebRequestTiming();
	}

	/// <summary>
	/// Stops with no url, status or sizes, as HttpHandler uses it after each send.
	/// </summary>
	public void StopWebRequestTiming()
	{
        logger.Debug("Stopping web request timing");
		webRequestTimingBinding.StopWebRequestTiming();
	}

	public void StopWebRequestTiming(string url, int statusCode, string respPhrase)
	{
        logger.Debug($"Stopping web request timing for url '{url}' with status code '{statusCode}' and response '{respPhrase}'");
		webRequestTimingBinding.StopWebRequestTiming(url, statusCode, respPhrase);
	}

	public void StopWebRequestTiming(string url, int statusCode, string respPhrase, long requestSize, long responseSize)
	{
        // The log line leaves out requestSize and responseSize, which are only forwarded to the
        // binding.
        logger.Debug($"Stopping web request timing for url '{url}' with status code '{statusCode}' and response '{respPhrase}'");
		webRequestTimingBinding.StopWebRequestTiming(url, statusCode, respPhrase, requestSize, responseSize);
	}
}
