// Stand-in for Xamarin.Essentials.Connectivity: the machine's own network state. The device counts
// as online when a network interface other than loopback is up, or when its traffic goes through a
// proxy (HTTPS_PROXY / HTTP_PROXY, as a test device on a lab network does).
// RALMEVIK_NETWORK_ACCESS (None or Internet) sets the answer, to take the device offline.
using System;
using System.Net.NetworkInformation;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Internet = 4
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access)
        {
            NetworkAccess = access;
        }

        public NetworkAccess NetworkAccess { get; }

        public override string ToString() => $"{nameof(NetworkAccess)}: {NetworkAccess}";
    }

    public static class Connectivity
    {
        static readonly object Gate = new object();
        static EventHandler<ConnectivityChangedEventArgs> _changed;
        static NetworkAccess _last;

        public static NetworkAccess NetworkAccess
        {
            get
            {
                var forced = System.Environment.GetEnvironmentVariable("RALMEVIK_NETWORK_ACCESS");
                if (!string.IsNullOrEmpty(forced) && Enum.TryParse<NetworkAccess>(forced, true, out var access))
                    return access;

                if (!string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("HTTPS_PROXY") ??
                                          System.Environment.GetEnvironmentVariable("https_proxy") ??
                                          System.Environment.GetEnvironmentVariable("HTTP_PROXY") ??
                                          System.Environment.GetEnvironmentVariable("http_proxy")))
                    return NetworkAccess.Internet;

                try
                {
                    return NetworkInterface.GetIsNetworkAvailable() ? NetworkAccess.Internet : NetworkAccess.None;
                }
                catch (NetworkInformationException)
                {
                    return NetworkAccess.Unknown;
                }
            }
        }

        /// <summary>
        /// Raised when the machine's network availability changes and the answer above changes
        /// with it; the first handler starts the watch.
        /// </summary>
        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
        {
            add
            {
                lock (Gate)
                {
                    if (_changed == null)
                    {
                        _last = NetworkAccess;
                        try
                        {
                            NetworkChange.NetworkAvailabilityChanged += OnAvailabilityChanged;
                        }
                        catch (Exception e) when (e is PlatformNotSupportedException || e is NetworkInformationException)
                        {
                            // No change notices on this machine: the state is still read on demand.
                        }
                    }
                    _changed += value;
                }
            }
            remove
            {
                lock (Gate)
                {
                    _changed -= value;
                    if (_changed == null)
                        NetworkChange.NetworkAvailabilityChanged -= OnAvailabilityChanged;
                }
            }
        }

        static void OnAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            EventHandler<ConnectivityChangedEventArgs> handlers;
            NetworkAccess now;
            lock (Gate)
            {
                now = NetworkAccess;
                if (now == _last)
                    return;
                _last = now;
                handlers = _changed;
            }
            var args = new ConnectivityChangedEventArgs(now);
            MainThread.BeginInvokeOnMainThread(() => handlers?.Invoke(null, args));
        }
    }
}
