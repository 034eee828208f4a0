using Foundation;
using System.CodeDom.Compiler;

namespace Ralmevik.iOS.Views.Cells {
	[Register ("SubscriptionAddressTableViewCell")]
	partial class SubscriptionAddressTableViewCell {
		[Outlet]
		UIKit.UILabel AddressLine1Label { get; set; }

		[Outlet]
		UIKit.UILabel AddressLine2Label { get; set; }

		[Outlet]
		UIKit.UILabel AddressNameLabel { get; set; }

		[Outlet]
		UIKit.UIButton EditButton { get; set; }

		[Outlet]
		UIKit.UILabel TitleLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
