using Foundation;
using ObjCRuntime;
using UIKit;

namespace ValvoDor
{
	// @interface AffirmPopupViewController : AffirmBaseWebViewController
	[BaseType (typeof(AffirmBaseWebViewController))]
	interface AffirmPopupViewController
	{
	}
}
