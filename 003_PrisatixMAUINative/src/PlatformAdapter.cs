/*
 * Stores three bindings in static properties that only these setters write and only code in the
 * same assembly reads; each property stays null until its setter runs, and a later call replaces
 * the value.
 */
namespace Prisatix.MAUI.Native;

/// <summary>
/// Holds the bindings the platform agent registers when it starts.
/// </summary>
public static class PlatformAdapter
{
    internal static IAgentBinding AgentBinding { get; private set; }
    internal static IActionBinding ActionBinding { get; private set; }
    internal static IWebRequestTimingBinding WebRequestTimingBinding { get; private set; }

    public static void SetAgentBinding(IAgentBinding agentBinding)
    {
        // A null argument is stored as given, with no check.
        AgentBinding = agentBinding;
    }

    public static void SetActionBinding(IActionBinding actionBinding)
    {
        ActionBinding = actionBinding;
    }

    public static void SetWebRequestTimingBinding(IWebRequestTimingBinding webRequestTimingBinding)
    {
        WebRequestTimingBinding = webRequestTimingBinding;
    }
}
