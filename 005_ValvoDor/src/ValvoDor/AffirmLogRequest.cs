using Foundation;
using ObjCRuntime;
using System;

namespace ValvoDor
{
	// @interface AffirmLogRequest : AffirmRequest
	[BaseType (typeof(AffirmRequest))]
	[DisableDefaultCtor]
	interface AffirmLogRequest
	{
		// -(instancetype _Nonnull)initWithEventName:(NSString * _Nonnull)eventName eventParameters:(NSDictionary * _Nullable)eventParameters logCount:(NSInteger)logCount;
		[Export ("initWithEventName:eventParameters:logCount:")]
		IntPtr Constructor (string eventName, [NullAllowed] NSDictionary eventParameters, nint logCount);
	}
}
