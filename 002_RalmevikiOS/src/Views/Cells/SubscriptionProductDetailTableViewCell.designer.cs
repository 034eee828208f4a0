using Foundation;
using System.CodeDom.Compiler;

namespace Ralmevik.iOS.Views.Cells {
	[Register ("SubscriptionProductDetailTableViewCell")]
	partial class SubscriptionProductDetailTableViewCell {
		[Outlet]
		UIKit.UILabel FrequencyLabel { get; set; }

		[Outlet]
		UIKit.UILabel ProductDetailLabel { get; set; }

		[Outlet]
		Ralmevik.iOS.CustomControls.MvxLazyImageLoadingView ProductImage { get; set; }

		[Outlet]
		UIKit.UILabel RefillTitleLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
