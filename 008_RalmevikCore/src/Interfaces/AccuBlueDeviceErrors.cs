namespace Ralmevik.Core.Interfaces
{
    /// <summary>Why pairing a testing kit failed.</summary>
    public enum AccountProfileError
    {
        AnchorFailure,
        ConnectionFailed
    }

    /// <summary>The kit could not be reached over Bluetooth.</summary>
    public class AccuBlueConnectionUnavailableException : Exception
    {
        public AccuBlueConnectionUnavailableException(string message) : base(message)
        {
        }

        public AccountProfileError? Error { get; init; }
    }

    /// <summary>What a kit update installs.</summary>
    public enum AccuBlueUpdateType
    {
        Firmware
    }
}
