/*
 * A registered table view cell that holds a nested DynamicHeightTableView of upcoming orders,
 * together with a title, a chevron image and two layout constraints reachable through outlets. One
 * constraint sits at the bottom and the other governs the nested table's height.
 */
using Foundation;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("SubscriptionUpcomingOrderTableViewCell")]
	public class SubscriptionUpcomingOrderTableViewCell : BaseTableViewCell
	{

		#region ViewLifecycle

		protected override void Setup ()
		{
		}

		protected override void ApplyBindings()
		{
                                   }

		public bool Expanded { set => _ = value; }

		#endregion

		[Outlet]
		UIKit.NSLayoutConstraint BottomConstraint { get; set; }

		[Outlet]
		UIKit.UIImageView ChevronImage { get; set; }

		[Outlet]
		UIKit.NSLayoutConstraint TableHeightConstraint { get; set; }

		[Outlet]
		UIKit.UILabel TitleLabel { get; set; }

		[Outlet]
		DynamicHeightTableView UpcomingOrderTable { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
