using Foundation;
using ObjCRuntime;

namespace ValvoDor
{
	// @interface AffirmCreditCard : NSObject
	[BaseType (typeof(NSObject))]
	interface AffirmCreditCard
	{
		// @property (nonatomic, copy) NSDate * _Nonnull expiredDate;
		[Export ("expiredDate", ArgumentSemantic.Copy)]
		NSDate ExpiredDate { set; }
	}
}
