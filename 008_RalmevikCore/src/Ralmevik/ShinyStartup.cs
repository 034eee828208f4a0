/*
 * Adds the Shiny Bluetooth LE client to the services Shiny configures at startup. Nothing else is
 * registered here.
 */
using Microsoft.Extensions.DependencyInjection;
using Shiny;
using Shiny.BluetoothLE;

namespace Ralmevik
{
    public class ShinyStartup : Shiny.ShinyStartup
    {
        public override void ConfigureServices(IServiceCollection services, IPlatform platform)
        {
            services.UseBleClient();
        }
    }
}
