/*
 * A table view cell, registered with the Objective-C runtime, that exposes outlets for a product
 * schedule row: a title, product name and image, next delivery date, and two parallel sets of
 * frequency, time period and quantity labels inside their stack views. The outlets are connected
 * from the cell's layout when it loads, and the setup and bindings overrides hook into the
 * lifecycle that BaseTableViewCell drives.
 */
using Foundation;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	/// <summary>
	/// The registered name is the string a layout file uses to find this class, so it must match
	/// the layout exactly.
	/// </summary>
	[Register ("SubscriptionProductScheduleTableViewCell")]
	public class SubscriptionProductScheduleTableViewCell : BaseTableViewCell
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
		UIKit.UILabel DeliveryEveryLabel { get; set; }

		[Outlet]
		UIKit.UILabel DeliveryEveryLabel1 { get; set; }

		[Outlet]
		UIKit.UIStackView FrequencyContainer { get; set; }

		[Outlet]
		UIKit.UIStackView FrequencyContainer1 { get; set; }

		[Outlet]
		UIKit.UILabel FrequencyLabel { get; set; }

		[Outlet]
		UIKit.UILabel FrequencyLabel1 { get; set; }

		[Outlet]
		UIKit.UILabel NextDeliveryDateLabel { get; set; }

		[Outlet]
		UIKit.UILabel NextDeliveryTitleLabel { get; set; }

		/// <summary>
		/// Typed as MvxLazyImageLoadingView from the project's custom controls, so the layout must
		/// declare that class for this outlet.
		/// </summary>
		[Outlet]
		MvxLazyImageLoadingView ProductImage { get; set; }

		[Outlet]
		UIKit.UILabel ProductNameLabel { get; set; }

		[Outlet]
		UIKit.UIStackView QuantityContainer { get; set; }

		[Outlet]
		UIKit.UIStackView QuantityContainer1 { get; set; }

		[Outlet]
		UIKit.UIStackView QuantityStackViewContainer { get; set; }

		[Outlet]
		UIKit.UILabel QuantityTitle1Label { get; set; }

		[Outlet]
		UIKit.UILabel QuantityTitleLabel { get; set; }

		[Outlet]
		UIKit.UILabel QuantityValue1Label { get; set; }

		[Outlet]
		UIKit.UILabel QuantityValueLabel { get; set; }

		[Outlet]
		UIKit.UIStackView RefillStackViewContainer { get; set; }

		[Outlet]
		UIKit.UIStackView TimePeriodContainer { get; set; }

		[Outlet]
		UIKit.UIStackView TimePeriodContainer1 { get; set; }

		[Outlet]
		UIKit.UILabel TimePeriodLabel { get; set; }

		[Outlet]
		UIKit.UILabel TimePeriodLabel1 { get; set; }

		[Outlet]
		UIKit.UILabel TitleLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
