/*
 * Wraps one native DTXWebRequestTiming and forwards start and stop to it. AgentBinding builds one
 * from a request tag and URL. The stop overloads either end the timing with no details or report
 * the URL, status code and response phrase, optionally with request and response sizes.
 */
using Prisatix.MAUI.Binding.iOS;
using Prisatix.MAUI.Native;

namespace Prisatix.MAUI.iOS
{
    class WebRequestTimingBinding : IWebRequestTimingBinding
    {
        private readonly DTXWebRequestTiming webRequestTiming;

        public WebRequestTimingBinding(DTXWebRequestTiming webRequestTiming)
        {
            this.webRequestTiming = webRequestTiming;
        }

        public void StartWebRequestTiming()
        {
            this.webRequestTiming.Start();
        }

        public void StopWebRequestTiming()
        {
            this.webRequestTiming.Stop();
        }

        /// <summary>
        /// The response phrase and status code go to the native event together with the URL.
        /// </summary>
        public void StopWebRequestTiming(string url, int statusCode, string respPhrase)
        {
            this.webRequestTiming.StopEventWithUrl(url, statusCode, respPhrase);
        }

        public void StopWebRequestTiming(string url, int statusCode, string respPhrase, long requestSize, long responseSize)
        {
            this.webRequestTiming.StopEventWithUrl(url, statusCode, respPhrase, requestSize, responseSize);
        }
    }
}
