/*
 * Tracks internet reachability through Xamarin.Essentials and broadcasts each change as a
 * ConnectivityChangedMessage on the IoC-resolved message hub, logging it as a warning. Initialize
 * must run at startup to hook the platform event, and the instance method exposes the static flag
 * through IConnectionStatusProvider.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.SAL.Interfaces;
using MvvmCross;
using Xamarin.Essentials;

namespace Ralmevik.Core.Tools.Helpers
{
    public class ConnectivityHelper : IConnectionStatusProvider
    {
        public static bool IsConnected => Connectivity.NetworkAccess == NetworkAccess.Internet;

        private static IMessageHub _messenger => Mvx.IoCProvider.Resolve<IMessageHub>();

        private static ILogger _logger => Mvx.IoCProvider.Resolve<ILogger>();

        public static void Initialize()
        {
            // Removing before adding keeps a single handler attached when Initialize is called
            // more than once.
            Connectivity.ConnectivityChanged -= ConnectivityChanged;
            Connectivity.ConnectivityChanged += ConnectivityChanged;

            // An online start publishes nothing; only an offline start is announced right away.
            if (!IsConnected)
            {
                _messenger.Publish(new ConnectivityChangedMessage(new object(), Connectivity.NetworkAccess));
            }
        }

        static void ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            _logger.Warn("Connectivity", $"Connectivity Changed: {e.NetworkAccess}");
            _messenger.Publish(new ConnectivityChangedMessage(new object(), e.NetworkAccess));
        }

        public bool IsConnectedToInternet()
        {
            return IsConnected;
        }

        public ConnectivityHelper()
        {
        }
    }
}
