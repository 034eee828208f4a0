using System;
using ValvoDor;
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.DateTimeProvider;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.View.Base;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
  [Register("ProductTableViewCell")]
  public class ProductTableViewCell : BaseTableViewCell, IAffirmPrequalDelegate
  {
    protected override void Setup()
    {
      base.Setup();

      // Five taps on the name run the product's debug HTML modal command; this assumes the data
      // context is a ProductSearchItemCellViewModel.
      var tapGesture = new UITapGestureRecognizer(() =>
      {
        BindingContext.DataContext.As<ProductSearchItemCellViewModel>().Product.DebugShowHtmlModalCommand.Execute();
      })
      { NumberOfTapsRequired = 5 };
      NameLabel.UserInteractionEnabled = true;
      NameLabel.AddGestureRecognizer(tapGesture);
    }

    protected override void ApplyBindings()
    {
      var set = this.CreateBindingSet<ProductTableViewCell, ProductSearchItemCellViewModel>();
      set.Bind(NameLabel).To(vm => vm.Product.Name);
      set.Bind(PriceLabel).To(vm => vm.Product.Price);
      set.Bind(InStockLabel).For(b => b.BindInStockOnline()).To(vm => vm.Product);
      set.Bind(SubscriptionAvailableLabel.Binding())
        .For(v => v.BindLimitedQuantity())
        .To(vm => vm.Product.AvailableForSubscriptions);
      set.Bind(ProductImage)
        .For(v => v.ImageUrl)
        .To(vm => vm.Product.DefaultImage);
      set.Bind(ProductImage)
        .For(v => v.BindTap())
        .To(vm => vm.Product.SelectProductCommand.Command);
      set.Bind(InStockLabel)
        .For(v => v.BindTap())
        .To(vm => vm.Product.SelectProductCommand.Command);
      set.Bind(AffirmPromoLabel)
        .For(v => v.BindTap())
        .To(vm => vm.Product.SelectProductCommand.Command);
      set.Apply();

      BindingContext.DataContextChanged += BindingContext_DataContextChanged;
    }

    void BindingContext_DataContextChanged(object sender, EventArgs e)
    {
      // A null context happens when the cell is cleared or reused; the promo is hidden so that no
      // stale financing text is shown.
      if (BindingContext.DataContext == null)
      {
        AffirmPromoLabel.Hidden = true;
        return;
      }

      ((ProductSearchItemCellViewModel)BindingContext.DataContext).Product.AffirmPromotionSuccess = OnAffirmPromotionSuccess;

      var price = Mvx.IoCProvider.Resolve<ILocalizeService>()
        .CurrencyToDouble(((ProductSearchItemCellViewModel)BindingContext.DataContext).Product.Price);

      var strikePrice = Mvx.IoCProvider.Resolve<ILocalizeService>()
        .CurrencyToDouble(((ProductSearchItemCellViewModel)BindingContext.DataContext).Product.StrikePrice);

      // A strikethrough price is shown only when the parsed strike price is above zero; otherwise
      // the label is emptied so that reused cells do not keep an old value.
      if (strikePrice > 0)
      {
        StrikeDownPriceLabel.AttributedText = UIExtension.GetAttributedTextWithStrikeDown(
          price,
          nameof(price),
          AppColor.LabelGreyText,
          Asset.CircularAirBold.Font(17));
      }
      else
      {
        StrikeDownPriceLabel.AttributedText = new NSAttributedString(string.Empty);
      }
    }

    public void DidFailWithError(AffirmBaseWebViewController webViewController, NSError error)
    {
    }

    void OnAffirmPromotionSuccess(NSAttributedString attrPromoString,
      NSString promoString,
      UIViewController controller,
      NSError error)
    {
      // A null attributed string, such as on an error, hides the label.
      AffirmPromoLabel.Hidden = attrPromoString == null;
      AffirmPromoLabel.AttributedText = attrPromoString;
    }

    [Outlet]
    UIStackView AffirmContainer { get; set; }

    [Outlet]
    UILabel AffirmPromoLabel { get; set; }

    [Outlet]
    UILabel InStockLabel { get; set; }

    [Outlet]
    UILabel NameLabel { get; set; }

    [Outlet]
    UILabel PriceLabel { get; set; }

    [Outlet]
    MvxLazyImageLoadingView ProductImage { get; set; }

    [Outlet]
    UILabel SubscriptionAvailableLabel { get; set; }

    [Outlet]
    UILabel StrikeDownPriceLabel { get; set; }

    [Outlet]
    UIStackView SubscriptionEligibilityContainerView { get; set; }

    void ReleaseDesignerOutlets()
    {
    }
  }
}
