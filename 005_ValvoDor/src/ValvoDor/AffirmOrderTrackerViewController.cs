using Foundation;
using ObjCRuntime;
using UIKit;

namespace ValvoDor
{
	// @interface AffirmOrderTrackerViewController : UIViewController
	[BaseType (typeof(UIViewController))]
	interface AffirmOrderTrackerViewController
	{
		// +(void)trackOrder:(AffirmOrder * _Null_unspecified)order products:(AffirmProduct * _Null_unspecified)products;
		[Static]
		[Export ("trackOrder:products:")]
		void TrackOrder (AffirmOrder order, AffirmProduct[] products);
	}
}
