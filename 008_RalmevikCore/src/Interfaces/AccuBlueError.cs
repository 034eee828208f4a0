namespace Ralmevik.Core.Interfaces
{
	/// <summary>
	/// Failures while reading the device.
	/// </summary>
	public enum AccuBlueError
	{
        DataParsingFailed,
        TestTimeout
	}
}
