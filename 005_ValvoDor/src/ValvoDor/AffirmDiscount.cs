using Foundation;
using ObjCRuntime;

namespace ValvoDor
{
	// @interface AffirmDiscount : NSObject <AffirmJSONifiable, NSCopying>
	[BaseType (typeof(NSObject))]
	interface AffirmDiscount : AffirmJSONifiable, INSCopying
	{
	}
}
