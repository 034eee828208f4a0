using Flurl;
using Flurl.Http;

namespace Ralmevik.SAL.Clients.Ralmevik
{
    /// <summary>
    /// Addressing and auth for the store-transaction service, which answers on the integration
    /// host with the integration credentials. The environment is the one the store-transaction
    /// client was built with.
    /// </summary>
    public static class LesAuthExtensions
    {
        internal static IEnvironmentConfig Configuration { get; set; }

        /// <summary>
        /// Puts the relative path under the integration base URL and gives back the request with
        /// basic auth, both as the result and in <paramref name="request"/>.
        /// </summary>
        public static IFlurlRequest SetLesAsAuth(this Url path, out IFlurlRequest request)
        {
            var url = new Url(Configuration.BaseBoomiUrl).AppendPathSegment(path.ToString());
            request = url.WithBasicAuth(Configuration.BoomiUser, Configuration.BoomiPassword);
            return request;
        }
    }
}
