/*
 * Binds a CartItemTableViewCellViewModel to a cart row: image, quantity controls, price label,
 * product button and an optional delivery-date line. Setup records the delivery stack's original
 * height, and ApplyBindings passes that value into a converter. It must therefore be captured
 * before the bindings are created. Several view-model properties each drive more than one target.
 * ProductItemId controls the button's visibility, the price area's width and the restyling setter,
 * while ExpectedDeliveryDate controls the date text, the stack's visibility and its height.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.Localization;
using Ralmevik.iOS.Adapter;
using Ralmevik.iOS.Configuration;
using Ralmevik.iOS.View.Base;
using Ralmevik.Utils;
using UIKit;
using Ralmevik.Core.Tools;

namespace Ralmevik.iOS.Views.Cells;

public partial class CartItemTableViewCell : BaseTableViewCell
{
    /// <summary>
    /// The incoming value is ignored. Every set reapplies the theme colour to the price label and
    /// restyles the product button with its capitalised localised title, white text and primary
    /// background. The binding at the call to set.Bind() sends each change of ProductItemId here.
    /// </summary>
    public bool ProductItemId
    {
        set
        {
            ItemPriceLabel.TextColor = UIColor.FromName(ThemeNameProvider.Current.ColorPrimary);
            ProductItemButton.SetTitle(Strings.View_product_title.TransformToCapitalizedString(), UIControlState.Normal);
            ProductItemButton.SetTitleColor(UIColor.FromName(ThemeNameProvider.Current.ColorWhite), UIControlState.Normal);
            ProductItemButton.BackgroundColor = UIColor.FromName(ThemeNameProvider.Current.ColorPrimary);
        }
    }

    static CartItemTableViewCell()
    {
    }

    protected override void Setup()
    {
        // The height converter gets this number when it is constructed. Reading the constant after
        // the bindings run could pick up a value they already changed rather than the height from
        // the interface file.
        this.StackViewContainerHeight = DeliveryTitleStackViewHeightConstraint.Constant;
    }

    protected override void ApplyBindings()
    {
        var set = this.CreateBindingSet<CartItemTableViewCell, CartItemTableViewCellViewModel>();

        set.Bind(this.ProductImage)
          .For(view => view.ImageUrl)
          .To(vm => vm.ProductItemImageUrl);

        set.Bind(this.QuantityLabel)
          .To(vm => vm.Quantity);
        
        set.Bind(this.ABHDetailLabel)
          .For(view => view.Hidden)
          .To(vm => vm.IsAbhItem);

        // Binds through the Value member of IsAbhItem, so the border colour follows that inner
        // value.
        set.Bind(this.MainView.BindBorderColor())
            .To(vm => vm.IsAbhItem.Value)
            .WithConversion(new BorderColorConverter(), null);

        set.Bind(this.MainView.BindBorderWidth())
            .To(vm => vm.PromotionCell)
            .WithConversion(new BoolToFloatConverter(), null);

        set.Bind(this.ProductItemButton)
          .For(btn => btn.TouchUpInsideCommand())
          .To(vm => vm.OnSelectCommand);

        // Visibility goes through HiddenInverted, so the button's hidden state is the inverse of
        // the bound value.
        set.Bind(this.ProductItemButton)
          .For(view => view.HiddenInverted())
          .To(vm => vm.ProductItemId);
        // Bind() with no target binds the cell itself, reaching the write-only ProductItemId
        // setter by name.
        set.Bind()
          .For(nameof(ProductItemId))
          .To(vm => vm.ProductItemId);

        set.Bind(this.ItemPriceLabel)
          .To(vm => vm.TotalClubCardPriceMarkup);

        set.Bind(this.ItemPriceLabel.BindFontAttributed())
          .For(view => view.IsStrikOutActif)
          .To(vm => vm.IsShowWasPrice);

        set.Bind(this.ItemPriceLabel.BindVisible())
            .To(vm => vm.PriceMode)
            .WithConversion(new ProductPriceMode(), null);

        // This is a second binding on the same attributed-font target; it sets IsBold, while the
        // earlier one sets IsStrikOutActif.
        set.Bind(this.ItemPriceLabel.BindFontAttributed())
          .For(view => view.IsBold)
          .To(vm => vm.ItemPriceIsBold);

        set.Bind(this.ItemPriceLabel.BindTextColorFromResource())
            .To(vm => vm.ItemPriceColor);

        set.Bind(this.MinusQuantityButtob)
         .For(btn => btn.TouchUpInsideCommand())
         .To(vm => vm.OnMinusQuantity);

        // ProductItemId also sets the price area's width constant through HiddenToWidthConverter,
        // next to the button visibility bound above.
        set.Bind(this.PriceViewWidthConstraint)
        .For(constraint => constraint.BindConstant())
        .To(vm => vm.ProductItemId)
        .WithConversion(new HiddenToWidthConverter(), null);

        set.Bind(this.PlusQuantityButton)
         .For(btn => btn.TouchUpInsideCommand())
         .To(vm => vm.OnPlusQuantity);

        set.Bind(this.ProductImage)
           .For(btn => btn.TouchUpInsideCommand())
           .To(vm => vm.OnSelectImageCommand);

        set.Bind(this.DeliveryDateLabel)
          .To(vm => vm.ExpectedDeliveryDate);

        set.Bind(this.DeliveryTitleStackView)
          .For(view => view.Hidden)
          .To(vm => vm.ExpectedDeliveryDate)
          .WithConversion(new InvertedStringEmptyToHiddenValueConverter(), null);

        // This converter holds the height captured in Setup and maps ExpectedDeliveryDate to the
        // constraint's constant.
        set.Bind(this.DeliveryTitleStackViewHeightConstraint.BindConstant())
          .To(vm => vm.ExpectedDeliveryDate)
          .WithConversion(new SplitHeightValueConverter(this.StackViewContainerHeight), null);

        set.Bind(this.QuantityContainerView)
          .For(view => view.Hidden)
          .To(vm => vm.IsShowQuantitySelector)
          .WithConversion(new InvertedBoolToHiddenValueConverter(), null);

        // None of the bindings above affects the views until Apply runs.
        set.Apply();
    }
}
