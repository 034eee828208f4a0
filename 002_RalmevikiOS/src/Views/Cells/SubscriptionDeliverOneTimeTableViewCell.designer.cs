using Foundation;
using System.CodeDom.Compiler;

namespace Ralmevik.iOS.Views.Cells {
	[Register ("SubscriptionDeliverOneTimeTableViewCell")]
	partial class SubscriptionDeliverOneTimeTableViewCell {
		[Outlet]
		UIKit.UIImageView RadioButton { get; set; }

		[Outlet]
		UIKit.UILabel TitleLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
