using System.Collections.Generic;


using Prisatix.MAUI.Native;
using Prisatix.MAUI.iOS;
using Prisatix.MAUI.Configuration;

namespace Prisatix.MAUI
{
    public sealed class Agent : AgentBase, IPrisatix
    {
        /// <summary>
        /// Hides the base Start. The delegate registers the bindings before Startup runs, so native
        /// calls made during startup already find them.
        /// </summary>
        new public void Start(Dictionary<string, object> configuration)
        {
            logger.Debug("Agent.Start----------------------------------------");
            base.Start(delegate
            {
                IAgentBinding agentBinding = new AgentBinding(logger);
                Prisatix.MAUI.Native.PlatformAdapter.SetAgentBinding(agentBinding);

                // A single action binding is created here and shared through the adapter.
                Prisatix.MAUI.Native.PlatformAdapter.SetActionBinding(new ActionBinding(new Binding.iOS.DTXAction()));

                Prisatix.MAUI.Native.PlatformAdapter.SetWebRequestTimingBinding(new WebRequestTimingBinding(new Binding.iOS.DTXWebRequestTiming()));

                agentBinding.Startup(new Configuration(configuration));
            });
        }
    }
}
