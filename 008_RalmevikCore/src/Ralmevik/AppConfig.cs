/*
 * Picks the active environment configuration from the stored Settings.Environment name. It falls
 * back to production when no name is stored or the name is not one of the three recognized. The
 * static constructor does this on first use of the class, and Invalidate repeats it after the
 * setting changes.
 */
using System;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.SAL;


namespace Ralmevik
{
    public static class AppConfig
    {
        public static IEnvironmentConfig Environment { get; private set; }

        public static bool ShouldTrackRemoteException => true;

        static AppConfig()
        {
            ApplyConfigurations();
        }

        /// <summary>
        /// Objects that already took Environment, such as the IoC registration in App, keep the old
        /// instance.
        /// </summary>
        public static void Invalidate()
        {
            ApplyConfigurations();
        }

        /// <summary>
        /// Takes the override from GetEnvironmentOverride, else ProdEnvironment.
        /// </summary>
        private static void ApplyConfigurations()
        {
            Environment = GetEnvironmentOverride();
            if (Environment is null)
            {
                Environment = new ProdEnvironment();
            }
        }

        public static IEnvironmentConfig GetEnvironmentOverride()
        {
            var environment = Settings.Environment;

            if (string.IsNullOrEmpty(environment))
            {
                return null;
            }

            return environment switch
            {
                "DevEnvironment" => new DevEnvironment(),
                "QAEnvironment" => new QAEnvironment(),
                "BetaEnvironment" => new BetaEnvironment(),
                _ => null
            };
        }
    }
}
