/*
 * Times a phase by recording a UTC start in Start and storing the span from that start to the
 * current UTC time in End.
 */
using System;

namespace Ralmevik.Core.Models.Analytics
{
    public class PhaseEvent
    {
        public readonly PhaseEventName Name;

        private DateTime _startTime;

        public TimeSpan EllapsedTime { get; private set; }

        public void Start()
        {
            // Start is one-shot: once a start time is set, another call throws
            // InvalidOperationException.
            if (_startTime != default(DateTime))
            {
                throw new InvalidOperationException();
            }
            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Each call overwrites EllapsedTime with the span since Start.
        /// </summary>
        public void End()
        {
            var ellapsedTime = DateTime.UtcNow - _startTime;
            EllapsedTime = ellapsedTime;
        }
    }
}
