/*
 * A registered table view cell for an upcoming order's detail, exposing outlets for the order
 * date, two product images, a label for remaining images and a skip button. Its image outlets are
 * typed as MvxLazyImageLoadingView, so the layout must declare that class for them.
 */
using Foundation;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("SubscriptionUpcomingOrderDetailTableViewCell")]
	public class SubscriptionUpcomingOrderDetailTableViewCell : BaseTableViewCell
	{

		#region ViewLifecycle

		protected override void Setup ()
		{
		}

		protected override void ApplyBindings()
		{
                                   }

		#endregion

		[Outlet]
		UIKit.UILabel OrderDateLabel { get; set; }

		[Outlet]
		MvxLazyImageLoadingView ProductImage { get; set; }

		[Outlet]
		MvxLazyImageLoadingView ProductImage2 { get; set; }

		[Outlet]
		UIKit.UILabel RemainingImagesLabel { get; set; }

		[Outlet]
		UIKit.UIButton SkipButton { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
