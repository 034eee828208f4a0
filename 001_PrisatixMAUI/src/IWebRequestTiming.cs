/*
 * Times one web request between a start call and one of three stop overloads, which add the URL,
 * status code and reason phrase, and optionally request and response sizes.
 */
using System.Runtime.CompilerServices;

namespace Prisatix.MAUI
{
    public interface IWebRequestTiming
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        void StartWebRequestTiming();

        [MethodImpl(MethodImplOptions.NoInlining)]
        void StopWebRequestTiming();

        [MethodImpl(MethodImplOptions.NoInlining)]
        void StopWebRequestTiming(string url, int statusCode, string respPhrase);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void StopWebRequestTiming(string url, int statusCode, string respPhrase, long requestSize, long responseSize);
    }
}
