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
			// Draws a one-point gray border; this is a layer property, so binding does not set it.
			BorderView.Layer.BorderColor = Colors.TitleGrayColor.CGColor;
			BorderView.Layer.BorderWidth = 1;
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<TreatmentDetailTableViewCell, TreatmentProductUIViewModel>();
			set.Bind(ProductImageView).For(v => v.ImageUrl).To(vm => vm.ProductImgUriSmall);
			set.Bind(TitleLabel).To(vm => vm.Name);
			set.Bind(ProductNameLabel).To(vm => vm.Brand);
			set.Bind(ProductPriceLabel).To(vm => vm.Price);
			set.Bind(AddToCartButton).To(vm => vm.AddToCartCommand);
			// The button shows its loader while variants load and the add-to-cart command runs.
			set.Bind(AddToCartButton).For(v => v.IsLoaderActive).To(vm => vm.IsLoadingVariants);
			// An empty or null WarningText hides the warning block; text like "Avoid" shows it.
			set.Bind(WarningContainer).For(v => v.Visibility()).To(vm => vm.WarningText).WithConversion<StringToVisibilityValueConverter>();
			set.Bind(WarningLabel).To(vm => vm.WarningText);
			// The warning title, the title container and the title label all hide when Name is
			// empty, so a nameless row shows no title at all.
			set.Bind(WarningTitleLabel).For(v => v.Visibility()).To(vm => vm.Name).WithConversion<StringToVisibilityValueConverter>();
			// Rounds the image corners only for kits.
			set.Bind(ProductImageView).For(v => v.RoundCorners()).To(vm => vm.IsKit);
			set.Bind(TitleContainer).For(v => v.Visibility()).To(vm => vm.Name).WithConversion<StringToVisibilityValueConverter>();
			set.Bind(TreatmentDetailLabel).To(vm => vm.TreatIntent);
			// The add-to-cart area shows only when IsIdle is false, since the converter inverts
			// the flag.
			set.Bind(AddToCartViewHolder).For(v => v.Visibility()).To(vm => vm.IsIdle).WithConversion(new BoolInverseConverter());
			// The title, the image and the treatment text all open the product detail page through
			// NavToDetailCommand; brand and price do not.
			set.Bind(TitleLabel).For(v => v.BindTap()).To(vm => vm.NavToDetailCommand);
			set.Bind(TitleLabel).For(v => v.Visibility()).To(vm => vm.Name).WithConversion<StringToVisibilityValueConverter>();
			set.Bind(ProductImageView.TapGestureEvent()).To(vm => vm.NavToDetailCommand);
			set.Bind(TreatmentDetailLabel.TapGestureEvent()).To(vm => vm.NavToDetailCommand);
			// The cell clears its selection background when IsClickable is false, so a row that
			// can't be clicked shows no highlight.
			set.Bind(this).For(v => v.SelectionBackgroundClear()).To(vm => vm.IsClickable).WithConversion<BoolInverseConverter>();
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
