using Foundation;
using ObjCRuntime;

namespace ValvoDor
{
	// @interface AffirmClient : NSObject
	[BaseType (typeof(NSObject))]
	interface AffirmClient
	{
		// +(void)send:(AffirmRequest * _Nonnull)request handler:(AffirmRequestHandler _Nonnull)handler;
		[Static]
		[Export ("send:handler:")]
		void Send (AffirmRequest request, AffirmRequestHandler handler);
	}
}
