using Foundation;
using System.CodeDom.Compiler;

namespace Ralmevik.iOS.Views.Cells {
	[Register ("SubscriptionDeliverFrequencyTableViewCell")]
	partial class SubscriptionDeliverFrequencyTableViewCell {
		[Outlet]
		UIKit.UILabel DetailLabel { get; set; }

		[Outlet]
		UIKit.UIStackView FrequencyContainer { get; set; }

		[Outlet]
		UIKit.UILabel FrequencyLabel { get; set; }

		[Outlet]
		UIKit.UIStackView IntervalContainer { get; set; }

		[Outlet]
		UIKit.UIImageView RadioButton { get; set; }

		[Outlet]
		UIKit.UIStackView TimePeriodContainer { get; set; }

		[Outlet]
		UIKit.UILabel TimePeriodLabel { get; set; }

		[Outlet]
		UIKit.UILabel TitleLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
