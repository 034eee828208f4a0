using Foundation;
using ObjCRuntime;

namespace ValvoDor
{
	// @interface AffirmItem : NSObject <AffirmJSONifiable, NSCopying>
	[BaseType (typeof(NSObject))]
	interface AffirmItem : AffirmJSONifiable, INSCopying
	{
	}
}
