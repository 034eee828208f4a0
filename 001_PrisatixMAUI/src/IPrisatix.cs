/*
 * Declares the agent entry point: Start takes a Configuration, EnterAction opens root actions, and
 * the rest report crashes, errors, business events, user identity and location, or control visits
 * and sending. Web requests are traced either through a DelegatingHandler built around an inner
 * handler with HttpClientOptions, or by hand with a request tag header and an IWebRequestTiming.
 * Privacy settings are read and written as a UserPrivacyOptions value.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;

namespace Prisatix.MAUI
{
    public interface IPrisatix
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        void Start(Configuration configuration);

        [MethodImpl(MethodImplOptions.NoInlining)]
        IRootAction EnterAction(string actionName);

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete("SetupHttpClient is deprecated, please use GetHttpMessageHandler instead and set the handler manually in your HttpClient.")]
        void SetupHttpClient(HttpClient httpClient);

        /// <summary>
        /// Returns a handler, that traces the web requests and can be passed to your <see cref="HttpClient.HttpClient(HttpMessageHandler)"/> instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        DelegatingHandler GetHttpMessageHandler(HttpMessageHandler innerHandler, Abstraction.Core.HttpClientOptions options);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void EndVisit();

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Shutdown();

        /// <summary>
        /// The tag ties the timing to one request; the returned object is then started and stopped
        /// around that request.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        IWebRequestTiming GetWebRequestTiming(string requestTag, string url);

        [MethodImpl(MethodImplOptions.NoInlining)]
        string GetRequestTagHeader();

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IdentifyUser(string user);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetGPSLocation(double latitude, double longitude);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void FlushEvents();

        [MethodImpl(MethodImplOptions.NoInlining)]
        UserPrivacyOptions GetUserPrivacyOptions();

        /// <summary>
        /// Takes the whole options object, so the collection level and the crash opt-in are passed
        /// together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ApplyUserPrivacyOptions(UserPrivacyOptions userPrivacyOptions);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ReportCrash(string crashName, string reason, string stacktrace);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ReportCrashWithException(string crashName, Exception exception);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ReportError(string errorName, Exception exception);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ReportErrorStacktrace(string errorName, string errorValue, string reason, string stacktrace);

        /// <summary>
        /// Attributes default to null, so an event can be sent with its type alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SendBizEvent(String type, Dictionary<string, object> attributes = null);
    }
}
