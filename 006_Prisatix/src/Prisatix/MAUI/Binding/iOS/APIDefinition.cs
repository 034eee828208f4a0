using System;

using Foundation;
using GLKit;
using OpenGLES;
using ObjCRuntime;
using CoreGraphics;

#if __IOS__
using AVFoundation;
#endif

#nullable enable

namespace Prisatix.MAUI.Binding.iOS
{
	[Protocol]
	[BaseType(typeof(NSObject))]
	interface DTXUserPrivacyOptions
    {
        [Export("setCrashReplayOptedIn:")]
        bool CrashReplayOptedIn { set; }

        
        [Export("setCrashReportingOptedIn:")]
        bool CrashReportingOptedIn { set; }

        
        [Export("setDataCollectionLevel:")]
        Enums.Prisatix.DTX_DataCollectionLevel DataCollectionLevel { set; }
    }

    // @interface DTXAction : NSObject
    [BaseType (typeof(NSObject))]
    interface DTXAction
    {
        [Static]
        [Export ("reportExternalCrashForPlatformType:crashName:reason:stacktrace:")]

        void ReportExternalCrashForPlatformType (Enums.Prisatix.DTXActionPlatformType platformType, string crashName, string reason, string stacktrace);
    }

    // @interface DTXWebRequestTiming : NSObject
    [BaseType (typeof(NSObject))]
    interface DTXWebRequestTiming
    {
    }

	// ===== CONSTANTS =====
    [Static]
    interface Constants
    {
        // extern double Prisatix_FrameworkVersionNumber;
        [Field ("Prisatix_FrameworkVersionNumber", "Prisatix")]
        double Prisatix_FrameworkVersionNumber { get; }

        // extern const unsigned char[] Prisatix_FrameworkVersionString;
        [Field ("Prisatix_FrameworkVersionString", "Prisatix")]
        nint Prisatix_FrameworkVersionString { get; }
    }



}
