using Foundation;
using ObjCRuntime;

namespace ValvoDor
{
	// @interface AffirmLogger : NSObject
	[BaseType (typeof(NSObject))]
	interface AffirmLogger
	{
		// -(void)logEvent:(NSString * _Nonnull)name;
		[Export ("logEvent:")]
		void LogEvent (string name);

		// -(void)logEvent:(NSString * _Nonnull)name parameters:(NSDictionary * _Nullable)parameters;
		[Export ("logEvent:parameters:")]
		void LogEvent (string name, [NullAllowed] NSDictionary parameters);

		// -(void)logException:(NSString * _Nonnull)message;
		[Export ("logException:")]
		void LogException (string message);

		// -(void)setEnableLogPrinted:(BOOL)enableLogPrinted;
		[Export ("enableLogPrinted")]
		bool EnableLogPrinted { set; }

		// -(void)trackEvent:(NSString * _Nonnull)name;
		[Export ("trackEvent:")]
		void TrackEvent (string name);

		// -(void)trackEvent:(NSString * _Nonnull)name parameters:(NSDictionary * _Nullable)parameters;
		[Export ("trackEvent:parameters:")]
		void TrackEvent (string name, [NullAllowed] NSDictionary parameters);
	}
}
