using System;

namespace Prisatix.MAUI.Native;

class RootAction(AgentBase agent, Prisatix.MAUI.Abstraction.Core.ILogger logger, IActionBinding actionBinding, string actionName) : Action(logger, actionBinding, actionName), IRootAction
{
    private readonly AgentBase agent = agent;

    /// <summary>
    /// This hides Action.LeaveAction rather than overriding it. Called through an Action or IAction
    /// reference, the action stays in the open list.
    /// </summary>
    public new void LeaveAction()
    {
        logger.Debug($"Leaving root action '{actionName}'");
        actionBinding.LeaveAction();
        agent.RemoveOpenAction(this);
    }
}
