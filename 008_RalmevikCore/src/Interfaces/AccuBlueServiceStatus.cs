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
        NoCalibrationCodeGiven = 5,
        WaitingForCalibrationCode = 6,
        CalibrationSuccessful = 7,
        DeviceBlueScanning = 8,
        Idle = 9,
        CalibrationStarting = 10,
        CalibrationCanceled = 11,
        CalibrationNotRequired = 12,
        TestCompleted = 13,
        Calibrating = 14,
        Calibrated = 15,
        PayloadSent = 16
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
