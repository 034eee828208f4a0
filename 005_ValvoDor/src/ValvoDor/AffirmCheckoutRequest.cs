using Foundation;
using ObjCRuntime;
using System;

namespace ValvoDor
{
	// @interface AffirmCheckoutRequest : AffirmRequest
	[BaseType (typeof(AffirmRequest))]
	[DisableDefaultCtor]
	interface AffirmCheckoutRequest
	{
		// -(instancetype _Nonnull)initWithPublicKey:(NSString * _Nonnull)publicKey checkout:(AffirmCheckout * _Nonnull)checkout useVCN:(BOOL)useVCN cardAuthWindow:(NSInteger)cardAuthWindow;
		[Export ("initWithPublicKey:checkout:useVCN:cardAuthWindow:")]
		IntPtr Constructor (string publicKey, AffirmCheckout checkout, bool useVCN, nint cardAuthWindow);
	}
}
