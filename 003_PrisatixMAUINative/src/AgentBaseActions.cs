using System.Net.Http;
using Prisatix.MAUI.Abstraction.Core;

namespace Prisatix.MAUI.Native;

/// <summary>
/// The other half of AgentBase: actions, request tagging and timing, privacy options.
/// </summary>
public partial class AgentBase
{
    /// <summary>
    /// Before Start the agent is inactive and hands out a NullRootAction. An entered root action
    /// stays in openRootActions until its LeaveAction.
    /// </summary>
    public IRootAction EnterAction(string actionName)
    {
        if (!isAgentStarted)
        {
            logger.Warning($"Agent has not been started, action '{actionName}' is not monitored.");
            return new NullRootAction();
        }

        logger.Debug($"Entering action '{actionName}'");
        var action = new RootAction(this, logger, agentBinding.EnterAction(actionName), actionName);
        lock (openRootActions)
        {
            openRootActions.Add(action);
        }
        return action;
    }

    /// <summary>
    /// True while one of the root actions entered here is still open on the native side.
    /// </summary>
    internal bool IsActionOpen()
    {
        lock (openRootActions)
        {
            return openRootActions.Exists(action => action.IsActionOpen());
        }
    }

    internal string GetRequestTag(string url)
    {
        return agentBinding.GetRequestTag(url);
    }

    public string GetRequestTagHeader()
    {
        return agentBinding.GetRequestTagHeader();
    }

    public IWebRequestTiming GetWebRequestTiming(string requestTag, string url)
    {
        logger.Debug($"Getting web request timing for request tag '{requestTag}'");
        return agentBinding.GetWebRequestTiming(requestTag, url);
    }

    /// <summary>
    /// Without an inner handler the HttpHandler makes its own HttpClientHandler.
    /// </summary>
    public DelegatingHandler GetHttpMessageHandler(HttpMessageHandler innerHandler, HttpClientOptions options)
    {
        return innerHandler == null
            ? new HttpHandler(logger, this, options)
            : new HttpHandler(innerHandler, logger, this, options);
    }

    public UserPrivacyOptions GetUserPrivacyOptions()
    {
        return agentBinding.GetUserPrivacyOptions();
    }

    internal bool IsNativeConfigurationAvailable()
    {
        return agentBinding.IsNativeConfigurationAvailable();
    }
}
