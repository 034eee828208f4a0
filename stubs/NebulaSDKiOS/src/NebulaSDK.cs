// Stand-in for NebulaSDKiOS (the water-test reader's communications manager and its location
// hints), written from the iOS app's callers.
using System;

namespace NebulaSDKiOS
{
    /// <summary>Talks to the reader: starts and stops a test. With no reader connected no test runs.</summary>
    public class NebulaCommunicationsManager
    {
        public static NebulaCommunicationsManager Current { get; } = new NebulaCommunicationsManager();

        public bool IsTestRunning { get; private set; }

        public event EventHandler TestStopped;

        public void StopTest()
        {
            if (!IsTestRunning)
                return;
            IsTestRunning = false;
            TestStopped?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Where the reader is to be used (the hints the onboarding screens name).</summary>
    public static class LocationHints
    {
    }
}
