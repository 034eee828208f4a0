using Foundation;
using ObjCRuntime;
using UIKit;

namespace ValvoDor
{
	// @interface AffirmHowToViewController : UIViewController
	[BaseType (typeof(UIViewController))]
	interface AffirmHowToViewController
	{
	}
}
