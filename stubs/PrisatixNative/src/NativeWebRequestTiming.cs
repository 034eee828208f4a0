// Stand-in for the agent's native iOS library (the framework that 006_Prisatix binds): the timing
// of one tagged web request, from Start to Stop, with what was known when it stopped.
using System;
using System.Diagnostics;

namespace PrisatixNative
{
    public sealed class NativeWebRequestTiming
    {
        private readonly Stopwatch stopwatch = new Stopwatch();

        internal NativeWebRequestTiming(string requestTag, string url)
        {
            RequestTag = requestTag;
            Url = url;
        }

        public string RequestTag { get; }
        public string Url { get; private set; }
        public bool IsStarted { get; private set; }
        public bool IsStopped { get; private set; }
        public TimeSpan Duration => stopwatch.Elapsed;
        public int? StatusCode { get; private set; }
        public string ReasonPhrase { get; private set; }
        public long? RequestSize { get; private set; }
        public long? ResponseSize { get; private set; }

        /// <summary>Only the first Start counts; a stopped timing does not start again.</summary>
        public void Start()
        {
            if (IsStarted) return;
            IsStarted = true;
            stopwatch.Start();
        }

        /// <summary>A Stop without a Start is ignored.</summary>
        public void Stop(string url = null, int? statusCode = null, string reasonPhrase = null, long? requestSize = null, long? responseSize = null)
        {
            if (!IsStarted || IsStopped) return;
            stopwatch.Stop();
            IsStopped = true;
            if (url != null) Url = url;
            StatusCode = statusCode;
            ReasonPhrase = reasonPhrase;
            RequestSize = requestSize;
            ResponseSize = responseSize;
        }
    }
}
