using Foundation;
using ObjCRuntime;

namespace ValvoDor
{
	// @interface AffirmCreditCardBillAddress : NSObject
	[BaseType (typeof(NSObject))]
	interface AffirmCreditCardBillAddress
	{
	}
}
