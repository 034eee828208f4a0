// Stand-in for the in-house helper library under its other name (Galsazo.Common.Mobile.Extensions):
// the same URL and Flurl settings helpers as Cie.Common.Mobile.Extensions.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using Flurl.Http.Configuration;

namespace Galsazo.Common.Mobile.Extensions
{
    public static class UrlExtensions
    {
        public static Url AppendPathAndQuery(this Url url, IEnumerable<string> pathSegments, Dictionary<string, string> queryParameters)
            => Cie.Common.Mobile.Extensions.UrlExtensions.AppendPathAndQuery(url, pathSegments, queryParameters);
    }

    public static class FlurlExtensions
    {
        public static void AddBeforeCallListener(this FlurlHttpSettings settings, Func<FlurlCall, Task> listener)
            => Cie.Common.Mobile.Extensions.FlurlExtensions.AddBeforeCallListener(settings, listener);

        public static void AddErrorListener(this FlurlHttpSettings settings, Func<FlurlCall, Task> listener)
            => Cie.Common.Mobile.Extensions.FlurlExtensions.AddErrorListener(settings, listener);
    }
}
