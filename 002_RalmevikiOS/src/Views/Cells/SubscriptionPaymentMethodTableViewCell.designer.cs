using Foundation;
using System.CodeDom.Compiler;

namespace Ralmevik.iOS.Views.Cells {
	[Register ("SubscriptionPaymentMethodTableViewCell")]
	partial class SubscriptionPaymentMethodTableViewCell {
		[Outlet]
		UIKit.UILabel CardNumberLabel { get; set; }

		[Outlet]
		UIKit.UILabel CardTypeLabel { get; set; }

		[Outlet]
		UIKit.UIButton EditButton { get; set; }

		[Outlet]
		UIKit.UILabel ExpirationMonthLabel { get; set; }

		[Outlet]
		UIKit.UILabel ExpirationYearLabel { get; set; }

		[Outlet]
		UIKit.UILabel TitleLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
