/*
 * Shows a product's price and promo price in the sale price style, along with an Affirm promo
 * label and a learn more button. A single tap on the price shows its breakdown, five quick taps
 * run a debug command, and learn more runs the strike price command. On each data context change
 * the cell hands its own handler to the product's AffirmPromotionSuccess, which later shows or
 * hides the promo label.
 */
using System;
using ValvoDor;
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.DateTimeProvider;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
  [Register("PromoPriceTableViewCell")]
  public class PromoPriceTableViewCell : BaseTableViewCell, IAffirmPrequalDelegate
  {
    protected override void Setup()
    {
      base.Setup();

      // Every tap callback shares taps: each tap adds one, waits 500 ms, checks for 5, then resets
      // the count to 0. For example, taps at 0, 100, 200, 300 and 400 ms reach 5 before the first
      // wait ends at 500 ms, so that callback runs the command; taps spread over more than 500 ms
      // are reset before they reach 5.
      var taps = 0;
      var tapGesture = new UITapGestureRecognizer(async () =>
      {
        taps++;
        await System.Threading.Tasks.Task.Delay(500);

        if (taps == 5)
        {
          (DataContext as ProductRecentPriceCellViewModel).Product.DebugShowHtmlModalCommand.Execute();
        }

        taps = 0;
      }) { NumberOfTapsRequired = 1 };

      PriceLabel.UserInteractionEnabled = true;

      LearnMoreButton.TouchUpInside += LearnMoreButton_TouchUpInside;
      PriceLabel.AddGestureRecognizer(tapGesture);
      PriceLabel.AddGestureRecognizer(new UITapGestureRecognizer(
        () => (DataContext as ProductRecentPriceCellViewModel)?.Product.ShowPriceBreakdown()) { NumberOfTapsRequired = 1 });
    }

    void LearnMoreButton_TouchUpInside(object sender, EventArgs e)
    {
      ((ProductRecentPriceCellViewModel)DataContext)?.Product.ShowStrikePriceCommand.Execute();
    }

    protected override void ApplyBindings()
    {
      var set = this.CreateBindingSet<PromoPriceTableViewCell, ProductRecentPriceCellViewModel>();
      set.Bind(PromoPriceLabel).For(b => b.CalvezaDefaultPriceStyle()).To(vm => vm.Product.SalesPriceStyle);
      set.Bind(PriceLabel.Binding())
        .For(v => v.CalvezaDefaultPriceStyle())
        .To(vm => vm.Product.SalesPriceStyle);
      set.Bind(PriceLabel).To(vm => vm.Product.Price);
      // The Affirm container and the learn more button follow the Product value itself rather than
      // a separate flag.
      set.Bind(AffirmContainer).For(b => b.BindVisibility()).To(vm => vm.Product);
      set.Bind(LearnMoreButton).For(b => b.BindVisibility()).To(vm => vm.Product);
      set.Apply();

      BindingContext.DataContextChanged += BindingContext_DataContextChanged;
    }

    public void DidFailWithError(AffirmBaseWebViewController webViewController, NSError error)
    {
    }

    void BindingContext_DataContextChanged(object sender, EventArgs e)
    {
      if (BindingContext.DataContext == null)
      {
        AffirmPromoLabel.Hidden = true;
        return;
      }

      ((ProductRecentPriceCellViewModel)BindingContext.DataContext).Product.AffirmPromotionSuccess = OnAffirmPromotionSuccess;
    }

    void OnAffirmPromotionSuccess(NSAttributedString attrPromoString,
      NSString promoString,
      UIViewController controller,
      NSError error)
    {
      // A null promo string hides the label as well as clearing its text.
      AffirmPromoLabel.Hidden = attrPromoString == null;
      AffirmPromoLabel.AttributedText = attrPromoString;
    }

    [Outlet]
    UIStackView AffirmContainer { get; set; }

    [Outlet]
    UILabel AffirmPromoLabel { get; set; }

    [Outlet]
    UIButton LearnMoreButton { get; set; }

    [Outlet]
    UILabel PriceLabel { get; set; }

    [Outlet]
    UILabel PromoPriceLabel { get; set; }

    void ReleaseDesignerOutlets()
    {
    }
  }
}
