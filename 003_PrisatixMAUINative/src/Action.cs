using System;
using Prisatix.MAUI.Abstraction.Core;

namespace Prisatix.MAUI.Native;

/// <summary>
/// Thin wrapper over an action binding that logs each call before forwarding it. Fields are private
/// protected so RootAction can reuse them.
/// </summary>
internal class Action(ILogger logger, IActionBinding actionBinding, string actionName) : IAction
{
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
}
