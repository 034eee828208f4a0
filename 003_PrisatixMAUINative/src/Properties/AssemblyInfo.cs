using System.Runtime.CompilerServices;

// The iOS Agent derives from AgentBase through its internal constructor, and its bindings build
// the internal WebRequestTiming.
[assembly: InternalsVisibleTo("Prisatix.MAUI.iOS")]
