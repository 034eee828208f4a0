/*
 * Lays out one treatment step as a bordered card. Setup draws a 1-point light gray border on
 * BorderView, and ApplyBindings maps a TreatmentDetailCellViewModel onto the labels, the product
 * image view and the add-to-cart button. Three containers, the product image area, the warning
 * block and the add-to-cart holder, are shown or hidden by view model flags, so one cell layout
 * serves steps with and without a product, a warning or a button.
 */
using Foundation;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModels.Templates;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("TreatmentDetailTableViewCell")]
	public class TreatmentDetailTableViewCell : BaseTableViewCell
	{
		protected override void Setup()
		{
			// The layer takes a Core Graphics color, hence CGColor rather than UIColor; the width
			// of 1 is in points.
			BorderView.Layer.BorderColor = UIColor.LightGray.CGColor;
			BorderView.Layer.BorderWidth = 1;
		}

		/// <summary>
		/// The step's title and text, and its product with price and add-to-cart button, from
		/// Core's TreatmentDetailCellViewModel; a tap on the row opens the product (the cell view
		/// model handles the selection).
		/// </summary>
		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<TreatmentDetailTableViewCell, Ralmevik.Core.ViewModels.Cells.TreatmentDetailCellViewModel>();
			// ProductImageUrl is handed to the custom image view's ImageUrl property rather than
			// to a UIImage.
			set.Bind(ProductImageView).For(v => v.ImageUrl).To(vm => vm.ProductImageUrl);
			set.Bind(TitleLabel).To(vm => vm.Title);
			set.Bind(ProductNameLabel).To(vm => vm.ProductName);
			set.Bind(ProductPriceLabel).To(vm => vm.ProductPriceText);
			// Three bindings share the button: the default one makes a tap run
			// AddToCartButtonCommand, the named Title binding sets its normal-state title from
			// ButtonTitle, and Enabled follows AddToCartButtonEnabled.
			set.Bind(AddToCartButton).To(vm => vm.AddToCartButtonCommand);
			set.Bind(AddToCartButton).For("Title").To(vm => vm.ButtonTitle);
			set.Bind(AddToCartButton).For(v => v.Enabled).To(vm => vm.AddToCartButtonEnabled);
			// The warning block shows only when the step has a warning.
			set.Bind(WarningContainer).For("Visible").To(vm => vm.IsWarningVisible);
			set.Bind(WarningLabel).To(vm => vm.WarningText);
			set.Bind(WarningTitleLabel).To(vm => vm.WarningTitle);
			// "Visible" is the inverse of Hidden, so IsProductVisible false hides the image
			// container; the same rule holds for the warning and add-to-cart containers.
			set.Bind(ImageContainer).For("Visible").To(vm => vm.IsProductVisible);
			// The step's body text comes from PrescriptionText.
			set.Bind(TreatmentDetailLabel).To(vm => vm.PrescriptionText);
			set.Bind(AddToCartViewHolder).For("Visible").To(vm => vm.ShouldShowAddToCart);
			set.Apply();
		}

		[Outlet]
		Ralmevik.iOS.CustomControls.RoundedCornerButton AddToCartButton { get; set; }

		[Outlet]
		UIKit.UIView AddToCartViewHolder { get; set; }

		[Outlet]
		UIKit.UIView BorderView { get; set; }

		[Outlet]
		UIKit.UIStackView ContentStackView { get; set; }

		[Outlet]
		UIKit.UIView ImageContainer { get; set; }

		[Outlet]
		Ralmevik.iOS.CustomControls.MvxLazyImageLoadingView ProductImageView { get; set; }

		[Outlet]
		UIKit.UILabel ProductNameLabel { get; set; }

		[Outlet]
		UIKit.UILabel ProductPriceLabel { get; set; }

		[Outlet]
		UIKit.UIView TitleContainer { get; set; }

		[Outlet]
		UIKit.UILabel TitleLabel { get; set; }

		[Outlet]
		UIKit.UILabel TreatmentDetailLabel { get; set; }

		[Outlet]
		UIKit.UIStackView WarningContainer { get; set; }

		[Outlet]
		UIKit.UILabel WarningLabel { get; set; }

		[Outlet]
		UIKit.UILabel WarningTitleLabel { get; set; }

		/// <summary>
		/// Releases all fourteen outlets in turn; each is checked for null, disposed and cleared,
		/// so calling it again does nothing.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (AddToCartButton != null) {
				AddToCartButton.Dispose ();
				AddToCartButton = null;
			}

			if (AddToCartViewHolder != null) {
				AddToCartViewHolder.Dispose ();
				AddToCartViewHolder = null;
			}

			if (BorderView != null) {
				BorderView.Dispose ();
				BorderView = null;
			}

			if (ContentStackView != null) {
				ContentStackView.Dispose ();
				ContentStackView = null;
			}

			if (ImageContainer != null) {
				ImageContainer.Dispose ();
				ImageContainer = null;
			}

			if (ProductImageView != null) {
				ProductImageView.Dispose ();
				ProductImageView = null;
			}

			if (ProductNameLabel != null) {
				ProductNameLabel.Dispose ();
				ProductNameLabel = null;
			}

			if (ProductPriceLabel != null) {
				ProductPriceLabel.Dispose ();
				ProductPriceLabel = null;
			}

			if (TitleContainer != null) {
				TitleContainer.Dispose ();
				TitleContainer = null;
			}

			if (TitleLabel != null) {
				TitleLabel.Dispose ();
				TitleLabel = null;
			}

			if (TreatmentDetailLabel != null) {
				TreatmentDetailLabel.Dispose ();
				TreatmentDetailLabel = null;
			}

			if (WarningContainer != null) {
				WarningContainer.Dispose ();
				WarningContainer = null;
			}

			if (WarningLabel != null) {
				WarningLabel.Dispose ();
				WarningLabel = null;
			}

			if (WarningTitleLabel != null) {
				WarningTitleLabel.Dispose ();
				WarningTitleLabel = null;
			}
		}
	}
}
