using Foundation;
using ObjCRuntime;
using System;

namespace ValvoDor
{
	// @interface AffirmErrorResponse : AffirmResponse
	[BaseType (typeof(AffirmResponse))]
	[DisableDefaultCtor]
	interface AffirmErrorResponse
	{
		// -(instancetype _Nonnull)initWithMessage:(NSString * _Nullable)message code:(NSString * _Nullable)code type:(NSString * _Nullable)type statusCode:(NSNumber * _Nullable)statusCode;
		[Export ("initWithMessage:code:type:statusCode:")]
		IntPtr Constructor ([NullAllowed] string message, [NullAllowed] string code, [NullAllowed] string type, [NullAllowed] NSNumber statusCode);
	}
}
