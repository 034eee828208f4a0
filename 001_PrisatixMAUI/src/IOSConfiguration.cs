namespace Prisatix.MAUI
{
    /// <summary>
    /// The settings only the iOS agent reads: whether the native agent sets up with crash
    /// reporting, and the key user action it enters at start (none when null or empty).
    /// </summary>
    public class IOSConfiguration
    {
        public IOSConfiguration(bool CrashReportingEnabled, string KeyUserActionName)
        {
            this.CrashReportingEnabled = CrashReportingEnabled;
            this.KeyUserActionName = KeyUserActionName;
        }

        public bool CrashReportingEnabled { get; }
        public string KeyUserActionName { get; }
    }
}
