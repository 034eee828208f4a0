/*
 * A registered table view cell for a transaction history row that exposes a title label and a
 * chevron image as outlets connected from its layout, and overrides only the bindings hook of
 * BaseTableViewCell.
 */
using Foundation;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("SubscriptionTransactionHistoryTableViewCell")]
	public class SubscriptionTransactionHistoryTableViewCell : BaseTableViewCell
	{

		#region ViewLifecycle


		protected override void ApplyBindings()
		{
                                   }

		#endregion

		[Outlet]
		UIKit.UIImageView ChevronImage { get; set; }

		[Outlet]
		UIKit.UILabel TitleLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
