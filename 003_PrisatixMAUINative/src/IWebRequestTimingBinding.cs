/*
 * The native request timer. It has one start call and three stop overloads, each adding more
 * response detail.
 */
namespace Prisatix.MAUI.Native;

public interface IWebRequestTimingBinding
{
    void StartWebRequestTiming();
    void StopWebRequestTiming();
    void StopWebRequestTiming(string url, int statusCode, string respPhrase);
    void StopWebRequestTiming(string url, int statusCode, string respPhrase, long requestSize, long responseSize);
}
