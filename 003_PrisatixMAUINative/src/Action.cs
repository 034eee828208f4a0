/*
 * Wraps a native action binding so that each call is logged at debug level with the action's name
 * and then passed to the binding unchanged. Report calls return the same instance so they can be
 * chained, while LeaveAction and Cancel end the action and return nothing. Request-tag lookups and
 * the open check go to the binding with no log line.
 */
using System;
using Prisatix.MAUI.Abstraction.Core;

namespace Prisatix.MAUI.Native;

internal class Action(ILogger logger, IActionBinding actionBinding, string actionName) : IAction
{
    /// <summary>
    /// The fields are private protected, so a derived class in this assembly can log under the same
    /// name and call the same binding.
    /// </summary>
    private protected readonly IActionBinding actionBinding = actionBinding;
    private protected readonly string actionName = actionName;
    private protected readonly ILogger logger = logger;

    public void LeaveAction()
    {
        logger.Debug($"Leaving action '{actionName}'");
        actionBinding.LeaveAction();
    }

    public void Cancel()
    {
        logger.Debug($"Canceling action '{actionName}'");
        actionBinding.Cancel();
    }

    public IAction ReportValue(string valueName, int value)
    {
        logger.Debug($"Reporting value '{valueName}' = '{value}' on action '{actionName}'");
        actionBinding.ReportValue(valueName, value);
        // Returning this lets calls chain, e.g. ReportValue("count", 3).ReportEvent("done")
        // reports both values on one action.
        return this;
    }

    public IAction ReportValue(string valueName, double value)
    {
        logger.Debug($"Reporting value '{valueName}' = '{value}' on action '{actionName}'");
        actionBinding.ReportValue(valueName, value);
        return this;
    }

    public IAction ReportValue(string valueName, string value)
    {
        logger.Debug($"Reporting value '{valueName}' = '{value}' on action '{actionName}'");
        actionBinding.ReportValue(valueName, value);
        return this;
    }

    public IAction ReportEvent(string eventName)
    {
        logger.Debug($"Reporting event '{eventName}' on action '{actionName}'");
        actionBinding.ReportEvent(eventName);
        return this;
    }

    public IAction ReportError(string errorName, int errorCode)
    {
        logger.Debug($"Reporting error '{errorName}' with code '{errorCode}' on action '{actionName}'");
        actionBinding.ReportError(errorName, errorCode);
        return this;
    }

    /// <summary>
    /// The url goes to the binding as given, with no logging and no checks.
    /// </summary>
    public string GetRequestTag(string url)
    {
        return actionBinding.GetRequestTag(url);
    }

    public string GetRequestTagHeader()
    {
        return actionBinding.GetRequestTagHeader();
    }

    /// <summary>
    /// Asks the native action, which also counts an action closed with its parent or cancelled.
    /// </summary>
    internal bool IsActionOpen()
    {
        return actionBinding.IsActionOpen();
    }
}
