/*
 * Binds an eligibility screen reporting through the checkout delegate protocol; the delegate is
 * held weakly, so callers must keep it alive themselves.
 */
using Foundation;
using ObjCRuntime;
using System;
using UIKit;

namespace ValvoDor
{
	// @interface AffirmEligibilityViewController : UIViewController
	[BaseType (typeof(UIViewController))]
	interface AffirmEligibilityViewController
	{
		[Wrap ("WeakDelegate")]
		[NullAllowed]
		IAffirmCheckoutDelegate Delegate { set; }

		// @property (weak, nonatomic) id<AffirmCheckoutDelegate> _Nullable delegate;
		[NullAllowed, Export ("delegate", ArgumentSemantic.Weak)]
		NSObject WeakDelegate { set; }
	}
}
