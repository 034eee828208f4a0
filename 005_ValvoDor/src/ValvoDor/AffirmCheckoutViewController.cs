/*
 * Binds a web checkout screen whose only member is a write-only delegate; Delegate wraps
 * WeakDelegate, so the callback object is held weakly.
 */
using Foundation;
using ObjCRuntime;
using System;
using UIKit;

namespace ValvoDor
{
	// @interface AffirmCheckoutViewController : AffirmBaseWebViewController
	[BaseType (typeof(AffirmBaseWebViewController))]
	interface AffirmCheckoutViewController
	{
		[Wrap ("WeakDelegate")]
		[NullAllowed]
		IAffirmCheckoutDelegate Delegate { set; }

		// @property (weak, nonatomic) id<AffirmCheckoutDelegate> _Nullable delegate;
		[NullAllowed, Export ("delegate", ArgumentSemantic.Weak)]
		NSObject WeakDelegate { set; }
	}
}
