using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Ralmevik.Backend;
using Ralmevik.SAL;
using Xunit;

namespace Ralmevik.Tests.Backend
{
    /// <summary>
    /// Starts the backend in this process and points the process at it the way the app is
    /// pointed at it: HTTPS_PROXY to the backend's CONNECT proxy and SSL_CERT_FILE to the
    /// certificate authority it wrote. The SAL's clients then call the hosts the code names.
    /// </summary>
    public sealed class BackendFixture : IAsyncLifetime
    {
        public BackendServer Server { get; private set; }

        public async Task InitializeAsync()
        {
            var caFile = Path.Combine(Path.GetTempPath(), "ralmevik-backend-tests-" + Guid.NewGuid().ToString("N"), "ca.pem");
            Server = await BackendServer.StartAsync(0, caFile);
            Environment.SetEnvironmentVariable("HTTPS_PROXY", Server.ProxyUrl);
            Environment.SetEnvironmentVariable("SSL_CERT_FILE", Server.CaFile);
            // The root store is read by native code, which does not see the managed copy of the
            // environment: set it in the process environment as well.
            setenv("SSL_CERT_FILE", Server.CaFile, 1);

            // The default proxy is read from the environment once per process; when another test
            // made an HttpClient first, hand it the same setting.
            var probe = new Uri("https://shop-dev.example/");
            var proxy = HttpClient.DefaultProxy.GetProxy(probe);
            if (proxy == null || proxy.Authority != new Uri(Server.ProxyUrl).Authority)
            {
                HttpClient.DefaultProxy = new WebProxy(Server.ProxyUrl);
            }
            Bootstrap.Run();
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int setenv(string name, string value, int overwrite);

        public async Task DisposeAsync()
        {
            await Server.DisposeAsync();
        }
    }

    [CollectionDefinition("Backend")]
    public sealed class BackendCollection : ICollectionFixture<BackendFixture>
    {
    }
}
