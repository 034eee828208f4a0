using Foundation;
using ObjCRuntime;

namespace ValvoDor
{
	// @protocol AffirmPrequalDelegate <NSObject>
	[BaseType (typeof(NSObject), Name="ApiDefinitions__ValvoDor_AffirmPrequalDelegate")]
	[Model]
	[Protocol]
	interface AffirmPrequalDelegate
	{
		/// <summary>Called if Affirm fails to load properly.</summary>
		/// <param name="webViewController">The Affirm view controller that encountered the error.</param>
		/// <param name="error">An NSError object describing the reason for the failure.</param>
		// -(void)webViewController:(AffirmBaseWebViewController * _Nullable)webViewController didFailWithError:(NSError * _Nullable)error __attribute__((warn_unused_result("")));
		[Export ("webViewController:didFailWithError:")]
		void DidFailWithError ([NullAllowed] AffirmBaseWebViewController webViewController, [NullAllowed] NSError error);
	}
}
