/*
 * A registered table view cell for a test result banner, exposing outlets for the banner view, a
 * warning label and a close button connected from its layout.
 */
using Foundation;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("TestResultBannerTableViewCell")]
	public class TestResultBannerTableViewCell : BaseTableViewCell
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
		UIKit.UIView BannerView { get; set; }

		[Outlet]
		UIKit.UIButton WarningCloseButton { get; set; }

		[Outlet]
		UIKit.UILabel WarningLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
