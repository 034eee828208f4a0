using System;

namespace Prisatix.MAUI.Native;

class RootAction(AgentBase agent, ILogger logger, IActionBinding actionBinding, string actionName) : Action(logger, actionBinding, actionName), IRootAction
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

    /// <summary>
    /// A child is a plain Action: it cannot nest further, and its binding closes with this one.
    /// </summary>
    public IAction EnterAction(string childActionName)
    {
        logger.Debug($"Entering action '{childActionName}' in root action '{actionName}'");
        return new Action(logger, actionBinding.EnterAction(childActionName), childActionName);
    }
}
