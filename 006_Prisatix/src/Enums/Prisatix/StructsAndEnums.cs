/*
 * Managed mirrors of three native enums, each preceded by its C typedef. Member values must equal
 * the native constants, since they cross into native calls as raw integers.
 */
using Foundation;
using ObjCRuntime;
using CoreGraphics;

#nullable enable

#pragma warning disable CS0169
#pragma warning disable CS0649

namespace Enums.Prisatix {
	// typedef NS_ENUM(NSInteger, DTX_DataCollectionLevel) {
	public enum DTX_DataCollectionLevel : int
	{
		Off = 0,
		Performance = 1,
		UserBehavior = 2
	}

	// typedef NS_ENUM(NSInteger, DTXActionPlatformType) {
	public enum DTXActionPlatformType : int
	{
		DTXActionPlatformJavaScript = 1,
		DTXActionPlatformXamarin = 2,
		DTXActionPlatformFlutter = 3
	}

	// typedef NS_ENUM(NSInteger, DTX_StatusCode) {
	public enum DTX_StatusCode : int
	{
		CaptureOff = 1,
		CaptureOn = 2,
		CrashReportingUnavailable = 4,
		CrashReportingAvailable = 5,
		/// <summary>
		/// Negative members report failures and positive ones report state; 0 and 3 have no member,
		/// so casting such a raw result yields an unnamed value.
		/// </summary>
		Error_NotInitialized = -1,
		Error_InvalidRange = -2,
		Error_InternalError = -3,
		Error_ActionNotFound = -4,
		Error_InvalidParameter = -5,
		Error_ActionEnded = -6,
		Error_ActionCancelled = -7,
		ReportErrorOff = -8,
		TruncatedEventName = -9,
		CrashReportInvalid = -10,
		TruncatedUserId = -11
	}

}
