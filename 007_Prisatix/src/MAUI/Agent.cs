using System.Collections.Generic;


using Prisatix.MAUI.Native;
using Prisatix.MAUI.iOS;

namespace Prisatix.MAUI
{
    public sealed class Agent : AgentBase, IPrisatix
    {
        public Agent() : this(new IOSLogger())
        {
        }

        private Agent(ILogger logger) : base(new AgentBinding(logger), logger)
        {
        }

        /// <summary>
        /// Hides the base Start. The bindings are registered before base.Start runs Startup, so
        /// native calls made during startup already find them.
        /// </summary>
        new public void Start(Dictionary<string, object> configuration)
        {
            logger.Debug("Agent.Start----------------------------------------");
            Prisatix.MAUI.Native.PlatformAdapter.SetAgentBinding(agentBinding);

            // A single action binding is created here and shared through the adapter.
            Prisatix.MAUI.Native.PlatformAdapter.SetActionBinding(new ActionBinding(new Binding.iOS.DTXAction()));

            Prisatix.MAUI.Native.PlatformAdapter.SetWebRequestTimingBinding(new WebRequestTimingBinding(new Binding.iOS.DTXWebRequestTiming()));

            base.Start(new Configuration(configuration));
        }
    }
}
