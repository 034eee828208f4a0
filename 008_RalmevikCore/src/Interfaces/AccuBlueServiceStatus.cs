namespace Ralmevik.Core.Interfaces
{
    /// <summary>
    /// Connection states of the device service.
    /// </summary>
    public enum AccuBlueServiceStatus
    {
        Disconnected = 0,
        Scanning = 1,
        Connecting = 2,
        Connected = 3,
        WasConnected = 4,
        Idle = 5,
        CalibrationStarting = 6,
        CalibrationCanceled = 7,
        CalibrationNotRequired = 8,
        TestCompleted = 9,
        Calibrating = 10,
        Calibrated = 11,
        PayloadSent = 12
    }

    /// <summary>
    /// Outcome of a request to the tester.
    /// </summary>
    public enum AccuBlueStatusCode
    {
        Success = 0,
        Failure = 1
    }

    /// <summary>
    /// Answer of the tester to a leak-find test.
    /// </summary>
    public class AccuBlueTestStatus
    {
        public AccuBlueStatusCode Status { get; set; }
    }

    public enum DialogType
    {
        Alert = 0,
        Config = 1
    }
}
