/*
 * Shows up to two previously purchased products, each with an image, a name, a price and an
 * add-to-cart button. Tapping a product's image, name or price runs that product's select command.
 * The second product's container is hidden through HideSecondProduct. Its button's visibility,
 * state and command come from separate converters and bindings.
 */
using System;
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Converters;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;
using PurchasedProductItemViewModel = Ralmevik.Core.ViewModels.Cells.PurchasedProductCellViewModel;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("PurchasedProductCollectionViewCell")]
	public class PurchasedProductCollectionViewCell : BaseCollectionViewCell
	{
		protected override void Setup()
		{
			base.Setup();

			BackgroundColor = UIColor.White;

			//5% shadow
			Layer.MasksToBounds = false;
			Layer.ShadowColor = UIColor.Black.CGColor;
			Layer.ShadowOffset = new CoreGraphics.CGSize(1, 1);
			Layer.ShadowOpacity = 0.05f;
			Layer.ShadowRadius = 0.0f;
		}

		protected override void ApplyBindings()
		{
			// One converter of each kind is made per ApplyBindings call and shared by every
			// binding that uses it.
			var converter = new OrderPreviouslyPurchasedProductsAddToCartConverter();
			var switchConverter = new FulfillSwitchConverter();
			var set = this.CreateBindingSet<PurchasedProductCollectionViewCell, PurchasedProductItemViewModel>();
			set.Bind(ProductImage).For(v => v.ImageUrl).To(vm => vm.ProductImage);
			set.Bind(ProductImage).For(v => v.BindTap()).To(vm => vm.ProductSelectCommand);
			set.Bind(ProductNameLabel).For(l => l.BindTap()).To(vm => vm.ProductSelectCommand);
			set.Bind(ProductPriceLabel).For(l => l.BindTap()).To(vm => vm.ProductSelectCommand);
			set.Bind(ProductNameLabel).To(vm => vm.ProductName);
			set.Bind(ProductPriceLabel).To(vm => vm.ProductPrice);
			// The first button's command is bound through its Command property, while the second
			// button uses TouchUpCommand on its binding target.
			set.Bind(AddToCartButton).For(v => v.Command).To(vm => vm.AddToCartCommand);
			// Both buttons show the same AddToCartTitle.
			set.Bind(AddToCartButton).For(v => v.BindTitle()).To(vm => vm.AddToCartTitle);
			set.Bind(AddToCartSecondButton).For(v => v.BindTitle()).To(vm => vm.AddToCartTitle);
			set.Bind(SecondProductImage).For(v => v.ImageUrl).To(vm => vm.SecondProductImage);
			set.Bind(SecondProductImage).For(v => v.BindTap()).To(vm => vm.SecondImageSelectCommand);
			set.Bind(SecondProductName).For(l => l.BindTap()).To(vm => vm.SecondImageSelectCommand);
			set.Bind(SecondProductPrice).For(l => l.BindTap()).To(vm => vm.SecondImageSelectCommand);
			set.Bind(SecondProductName).To(vm => vm.SecondProductName);
			set.Bind(SecondProductPrice).To(vm => vm.SecondProductPrice);
			// The second add-to-cart button adds the second product.
			set.Bind(AddToCartSecondButton.Binding()).For(v => v.TouchUpCommand).To(vm => vm.AddToCartSecondButtonCommand);
			// A null FulfillButtonState reaches the switch converter as false.
			set.Bind(AddToCartSecondButton.Binding()).For(v => v.BindConversion(x => switchConverter.Convert(x ?? false, null, "", null))).To(vm => vm.FulfillButtonState);
			// Binding to the whole view model lets the converter decide the second button's
			// visibility from any of its values.
			set.Bind(AddToCartSecondButton.Binding()).For(v => v.BindVisibilityWithConversion(converter)).To(vm => vm);
			// An inverted conversion on HideSecondProduct drives the second product container's
			// visibility.
			set.Bind(SecondProductContainer.Binding())
				.For(v => v.BindVisibility())
				.To(vm => vm.HideSecondProduct)
				.WithConversion(new MvxInvertedValueConverter());
			set.Apply();
		}

		[Outlet]
		RoundedCornerButton AddToCartButton { get; set; }

		[Outlet]
		RoundedCornerButton AddToCartSecondButton { get; set; }

		[Outlet]
		MvxLazyImageLoadingView ProductImage { get; set; }

		[Outlet]
		UILabel ProductNameLabel { get; set; }

		[Outlet]
		UILabel ProductPriceLabel { get; set; }

		[Outlet]
		UIView SecondProductContainer { get; set; }

		[Outlet]
		MvxLazyImageLoadingView SecondProductImage { get; set; }

		[Outlet]
		UILabel SecondProductName { get; set; }

		[Outlet]
		UILabel SecondProductPrice { get; set; }

		void ReleaseDesignerOutlets()
		{
		}
	}
}
