/*
 * Declares the thirteen native outlets of CartItemTableViewCell: labels, buttons, stack views, a
 * custom image view, a bordered container and two layout constraints. It also releases them.
 * Register exposes the class to the Objective-C runtime under that name.
 */
#pragma warning disable 1591

namespace Ralmevik.iOS.Views.Cells
{
	[global::Foundation.Register ("CartItemTableViewCell")]
	public partial class CartItemTableViewCell
	{
		[global::Foundation.Outlet]
		private global::UIKit.UILabel ABHDetailLabel { get; set; } = null!;

		[global::Foundation.Outlet]
		private global::UIKit.UILabel DeliveryDateLabel { get; set; } = null!;

		[global::Foundation.Outlet]
		private global::UIKit.UIStackView DeliveryTitleStackView { get; set; } = null!;

		[global::Foundation.Outlet]
		private global::UIKit.NSLayoutConstraint DeliveryTitleStackViewHeightConstraint { get; set; } = null!;

		[global::Foundation.Outlet]
		private global::UIKit.UILabel ItemPriceLabel { get; set; } = null!;

		[global::Foundation.Outlet]
		private global::UIKit.UIView MainView { get; set; } = null!;

		[global::Foundation.Outlet]
		private global::UIKit.UIButton MinusQuantityButtob { get; set; } = null!;

		[global::Foundation.Outlet]
		private global::UIKit.UIButton PlusQuantityButton { get; set; } = null!;

		[global::Foundation.Outlet]
		private global::UIKit.NSLayoutConstraint PriceViewWidthConstraint { get; set; } = null!;

		/// <summary>
		/// This outlet is a custom control rather than a UIKit type; the cell binds its ImageUrl
		/// and a touch command.
		/// </summary>
		[global::Foundation.Outlet]
		private Ralmevik.iOS.CustomControls.MvxLazyImageLoadingView ProductImage { get; set; } = null!;

		[global::Foundation.Outlet]
		private global::UIKit.UIButton ProductItemButton { get; set; } = null!;

		[global::Foundation.Outlet]
		private global::UIKit.UIStackView QuantityContainerView { get; set; } = null!;

		[global::Foundation.Outlet]
		private global::UIKit.UILabel QuantityLabel { get; set; } = null!;

		/// <summary>
		/// Disposes and nulls every outlet in turn, views and constraints alike. The null checks
		/// let a repeated call skip outlets that are already gone.
		/// </summary>
		private void ReleaseDesignerOutlets ()
		{
			if (ABHDetailLabel != null) {
				ABHDetailLabel.Dispose ();
				ABHDetailLabel = null!;
			}

			if (DeliveryDateLabel != null) {
				DeliveryDateLabel.Dispose ();
				DeliveryDateLabel = null!;
			}

			if (DeliveryTitleStackView != null) {
				DeliveryTitleStackView.Dispose ();
				DeliveryTitleStackView = null!;
			}

			if (DeliveryTitleStackViewHeightConstraint != null) {
				DeliveryTitleStackViewHeightConstraint.Dispose ();
				DeliveryTitleStackViewHeightConstraint = null!;
			}

			if (ItemPriceLabel != null) {
				ItemPriceLabel.Dispose ();
				ItemPriceLabel = null!;
			}

			if (MainView != null) {
				MainView.Dispose ();
				MainView = null!;
			}

			if (MinusQuantityButtob != null) {
				MinusQuantityButtob.Dispose ();
				MinusQuantityButtob = null!;
			}

			if (PlusQuantityButton != null) {
				PlusQuantityButton.Dispose ();
				PlusQuantityButton = null!;
			}

			if (PriceViewWidthConstraint != null) {
				PriceViewWidthConstraint.Dispose ();
				PriceViewWidthConstraint = null!;
			}

			if (ProductImage != null) {
				ProductImage.Dispose ();
				ProductImage = null!;
			}

			if (ProductItemButton != null) {
				ProductItemButton.Dispose ();
				ProductItemButton = null!;
			}

			if (QuantityContainerView != null) {
				QuantityContainerView.Dispose ();
				QuantityContainerView = null!;
			}

			// After this last block, all thirteen outlet properties hold null, so any binding or
			// setter that touches them afterwards would dereference null.
			if (QuantityLabel != null) {
				QuantityLabel.Dispose ();
				QuantityLabel = null!;
			}
		}
	}
}
#pragma warning restore 1591
