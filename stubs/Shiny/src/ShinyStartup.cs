// Stand-in for Shiny's start-up: the app's ShinyStartup fills a service collection, which becomes
// the Shiny host's service provider. The Android hooks take plain objects, so this stand-in needs
// no Android stand-in.
using System;
using Microsoft.Extensions.DependencyInjection;

namespace Shiny
{
    /// <summary>The platform a startup configures its services for.</summary>
    public interface IPlatform
    {
    }

    public abstract class ShinyStartup
    {
        public abstract void ConfigureServices(IServiceCollection services, IPlatform platform);
    }

    /// <summary>Holds the services the app's startup registered, once it has run.</summary>
    public static class ShinyHost
    {
        sealed class DevicePlatform : IPlatform
        {
        }

        static IServiceProvider _services;

        /// <summary>The registered service, or null when the startup has not run or did not register it.</summary>
        public static T Resolve<T>() => _services == null ? default : _services.GetService<T>();

        internal static void Run(ShinyStartup startup)
        {
            var services = new ServiceCollection();
            startup.ConfigureServices(services, new DevicePlatform());
            _services = services.BuildServiceProvider();
        }
    }

    public static class AndroidHooks
    {
        /// <summary>Runs the startup when the application is created.</summary>
        public static void ShinyOnCreate(object application, ShinyStartup startup)
        {
            if (startup == null)
                throw new ArgumentNullException(nameof(startup));
            ShinyHost.Run(startup);
        }

        // The activity hooks hand Shiny the activity's events; nothing here waits on them.
        public static void ShinyOnCreate(object activity)
        {
        }

        public static void ShinyOnRequestPermissionsResult(object activity, int requestCode, string[] permissions, object grantResults)
        {
        }

        public static void ShinyOnNewIntent(object activity, object intent)
        {
        }

        public static void ShinyOnActivityResult(object activity, int requestCode, object resultCode, object data)
        {
        }
    }
}
