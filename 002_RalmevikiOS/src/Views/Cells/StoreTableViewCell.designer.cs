using Foundation;
using System.CodeDom.Compiler;

namespace Ralmevik.iOS.Views.Cells {
	[Register ("StoreTableViewCell")]
	partial class StoreTableViewCell {
		[Outlet]
		UIKit.UILabel Address2Label { get; set; }

		[Outlet]
		UIKit.UILabel DistanceLabel { get; set; }

		[Outlet]
		UIKit.UIView MyStoreContainerView { get; set; }

		[Outlet]
		UIKit.UILabel PhoneNumberLabel { get; set; }

		[Outlet]
		UIKit.UILabel StoreName { get; set; }

		[Outlet]
		UIKit.UILabel Street1Label { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
