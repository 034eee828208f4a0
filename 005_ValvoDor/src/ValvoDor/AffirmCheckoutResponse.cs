using Foundation;
using ObjCRuntime;

namespace ValvoDor
{
	// @interface AffirmCheckoutResponse : AffirmResponse
	[BaseType (typeof(AffirmResponse))]
	interface AffirmCheckoutResponse
	{
	}
}
