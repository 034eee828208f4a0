// Stand-in for the in-house helper library's Flurl settings helpers (Cie.Common.Mobile.Extensions):
// add a listener to a client's settings, keeping the ones already there (each runs in turn).
using System;
using System.Threading.Tasks;
using Flurl.Http;
using Flurl.Http.Configuration;

namespace Cie.Common.Mobile.Extensions
{
    public static class FlurlExtensions
    {
        public static void AddBeforeCallListener(this FlurlHttpSettings settings, Func<FlurlCall, Task> listener)
        {
            settings.BeforeCallAsync = Chain(settings.BeforeCallAsync, listener);
        }

        public static void AddErrorListener(this FlurlHttpSettings settings, Func<FlurlCall, Task> listener)
        {
            settings.OnErrorAsync = Chain(settings.OnErrorAsync, listener);
        }

        private static Func<FlurlCall, Task> Chain(Func<FlurlCall, Task> existing, Func<FlurlCall, Task> listener)
        {
            if (existing == null)
            {
                return listener;
            }

            return async call =>
            {
                await existing(call).ConfigureAwait(false);
                await listener(call).ConfigureAwait(false);
            };
        }
    }
}
