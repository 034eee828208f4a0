/*
 * Binds an Objective-C checkout callback protocol for C#; each method reaches native code through
 * its Export selector, reporting a token, an error, a cancellation or a virtual card.
 */
using Foundation;
using ObjCRuntime;
using UIKit;

namespace ValvoDor {
	[BaseType (typeof(NSObject), Name="ApiDefinitions__ValvoDor_AffirmCheckoutDelegate")]
	[Model]
	[Protocol]
	interface AffirmCheckoutDelegate {
		[Export ("checkout:completedWithToken:")]
		void Checkout (AffirmCheckoutViewController checkoutViewController, string checkoutToken);

		/// <summary>
		/// Shares the C# name Checkout with the token overload; the NSError parameter and its
		/// selector keep them apart.
		/// </summary>
		[Export ("checkout:didFailWithError:")]
		void Checkout (AffirmCheckoutViewController checkoutViewController, NSError error);

		[Export ("checkoutCancelled:")]
		void CheckoutCancelled (UIViewController checkoutViewController);

		[Export ("checkoutCancelled:checkoutCanceledWithReason:")]
		void CheckoutCancelled (AffirmCheckoutViewController checkoutViewController, AffirmReasonCode reasonCode);

		[Export ("vcnCheckout:completedWithCreditCard:")]
		void VcnCheckout (UIViewController checkoutViewController, AffirmCreditCard creditCard);
	}
}
