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
        WasConnected = 4
    }

    public enum DialogType
    {
        Alert = 0,
        Config = 1
    }
}
