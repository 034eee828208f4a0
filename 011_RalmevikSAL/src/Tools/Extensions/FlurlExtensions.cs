/*
 * Helpers that attach before-call, after-call and error handlers to a FlurlHttpSettings instance.
 * Each helper assigns the handler property, so calling it again replaces the earlier listener.
 */
#pragma warning disable CS1591

using Flurl.Http;
using Flurl.Http.Configuration;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Ralmevik.SAL.Tools.Extensions
{
    public static class FlurlExtensions
    {
        #region FlurlHttpSettings

        /// <summary>
        /// Flurlhttpsettings extension
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddBeforeCallListener(this FlurlHttpSettings settings, Func<FlurlCall, Task> listener)
        {
            // Flurl awaits this handler before sending each request that uses these settings.
            settings.BeforeCallAsync = listener;
        }

        /// <summary>
        /// Afters the call listener
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddAfterCallListener(this FlurlHttpSettings settings, Func<FlurlCall, Task> listener)
        {
            // Runs after the call completes, whether it succeeded or failed.
            settings.AfterCallAsync = listener;
        }

        /// <summary>
        /// Errors the listener
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddErrorListener(this FlurlHttpSettings settings, Func<FlurlCall, Task> listener)
        {
            // Invoked when a call fails, for example on a non-success status or a timeout; the
            // handler can set FlurlCall.ExceptionHandled to stop the throw.
            settings.OnErrorAsync = listener;
        }

        #endregion FlurlHttpSettings
    }
}
