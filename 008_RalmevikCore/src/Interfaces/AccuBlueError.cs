/*
 * Names the failure kinds an AccuBlue operation can report, from parsing and test failures to
 * payload transfer, pairing and connection problems.
 */
namespace Ralmevik.Core.Interfaces
{
	public enum AccuBlueError
	{
        DataParsingFailed,
        TestTimeout,
        CorruptedResult,
        Unknown,
        GainTestError,
        LaserDetectError,
        TestListError,
        TestAborted,
        PayloadTransferError,
        PayloadSendTimeout,
        CannotEncodePayload,
        CannotPairWithDevice,
        CannotConnectToDevice,
        PayLoadToSmall
	}
}
