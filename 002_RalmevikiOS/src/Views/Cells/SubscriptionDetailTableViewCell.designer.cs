using Foundation;
using System.CodeDom.Compiler;

namespace Ralmevik.iOS.Views.Cells {
	[Register ("SubscriptionDetailTableViewCell")]
	partial class SubscriptionDetailTableViewCell {
		[Outlet]
		UIKit.UILabel ActionLabel { get; set; }

		[Outlet]
		UIKit.UILabel CancelLabel { get; set; }

		[Outlet]
		UIKit.UILabel CCExpirationDateLabel { get; set; }

		[Outlet]
		UIKit.UILabel CCExpirationTitleLabel { get; set; }

		[Outlet]
		UIKit.UILabel EditLabel { get; set; }

		[Outlet]
		UIKit.UILabel MembershipPausedDateLabel { get; set; }

		[Outlet]
		UIKit.UILabel MembershipPausedTitleLabel { get; set; }

		[Outlet]
		UIKit.UILabel NextRefillDateLabel { get; set; }

		[Outlet]
		UIKit.UILabel NextRefillPausedTitleLabel { get; set; }

		[Outlet]
		UIKit.UILabel NextRefillTitleLabel { get; set; }

		[Outlet]
		UIKit.UILabel SkipLabel { get; set; }

		[Outlet]
		UIKit.UILabel SkippedDateLabel { get; set; }

		[Outlet]
		UIKit.UILabel StartDateLabel { get; set; }

		[Outlet]
		UIKit.UILabel StartDatePausedTitleLabel { get; set; }

		[Outlet]
		UIKit.UILabel StartTitleLabel { get; set; }

		[Outlet]
		Ralmevik.iOS.CustomControls.DynamicHeightTableView TableView { get; set; }

		[Outlet]
		UIKit.NSLayoutConstraint TableViewHeight { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
