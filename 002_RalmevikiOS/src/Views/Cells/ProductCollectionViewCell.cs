/*
 * Shows one product as a collection item. It displays an image, name, stock text, regular and
 * struck-through prices, subscription eligibility, and a promotional message in AffirmPromoLabel,
 * all from a ProductCellViewModel. Most fields pass through converters that turn view-model values
 * into displayed text, images or colours. Several views are shown or hidden through bound
 * Visibility and Transparency targets rather than by code in the cell.
 * ProductCollectionTableViewCell registers this Nib under Key and uses it for every product in its
 * row.
 */
using Foundation;
using Ralmevik.iOS.ViewModels.Cells;
using Ralmevik.iOS.Views.Base;
using UIKit;
using Ralmevik.DTO;
using Ralmevik.Core;
using Ralmevik.iOS.Source;
using Ralmevik.iOS.Helpers;
using MvvmCross.Commands;
using Ralmevik.iOS.CustomControls;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.Converters;
using ProductCollectionViewCellModel = Ralmevik.Core.ViewModels.Cells.ProductCellViewModel;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Register gives the nib this name for instantiating the class.
    /// </summary>
    [Register("ProductCollectionViewCell")]
    public class ProductCollectionViewCell : BaseCollectionViewCell
    {
        /// <summary>
        /// Item identifier that ProductCollectionTableViewCell registers and dequeues with.
        /// </summary>
        public static readonly NSString Key = new NSString("ProductCollectionViewCell");
        public static readonly UINib Nib;

        /// <summary>
        /// Loaded once and shared by all items.
        /// </summary>
        static ProductCollectionViewCell()
        {
            Nib = UINib.FromName("ProductCollectionViewCell", NSBundle.MainBundle);
        }

        #region Getters and Setters

        protected override void Setup()
        {
            base.Setup();
            // NameLabel is sized and placed by constraints only, not by its autoresizing mask.
            NameLabel.TranslatesAutoresizingMaskIntoConstraints = false;
        }

        #endregion

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<ProductCollectionViewCell, ProductCollectionViewCellModel>();

            // StringToColor converts the view model's colour value for the cell background.
            set.Bind(this).For(c => c.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion<Ralmevik.iOS.Converters.StringToColor>();
            // ProductInStockTextConverter decides the stock wording from the view model's value.
            set.Bind(InStockLabel).To(vm => vm.InStockLabel).WithConversion<ProductInStockTextConverter>();
            set.Bind(NameLabel).To(vm => vm.ProductName);
            // Both price labels bind to ProductPrice; the two converters decide what each label
            // shows.
            set.Bind(PriceLabel).To(vm => vm.ProductPrice).WithConversion<ProductDefaultPriceConverter>();
            set.Bind(StrikeDownPriceLabel).To(vm => vm.ProductPrice).WithConversion<ProductStrikedownPriceConverter>();
            // Whether the struck-through price is hidden follows HideStrokeDownPriceLabel through
            // the "Transparency" target, separately from the price text set above.
            set.Bind(StrikeDownPriceLabel).For("Transparency").To(vm => vm.HideStrokeDownPriceLabel);
            // SubscriptionEligibilityTextConverter produces the label text; the whole container's
            // visibility is bound separately below.
            set.Bind(SubscriptionAvailableLabel).To(vm => vm.SubscriptionEligibilityText).WithConversion<SubscriptionEligibilityTextConverter>();
            // UrlToImage converts the bound ProductImage value for the lazy-loading image view.
            set.Bind(ProductImage).To(vm => vm.ProductImage).WithConversion<UrlToImage>();
            set.Bind(SubscriptionEligibilityContainerView).For("Visibility").To(vm => vm.SubscriptionStackVisibility);
            // Both plain Text and HtmlText are bound on the same label, each from its own
            // view-model property.
            set.Bind(AffirmPromoLabel).For("Text").To(vm => vm.Text);
            set.Bind(AffirmPromoLabel).For("HtmlText").To(vm => vm.HtmlText);
            // The container's Tag comes from TagName, and whether it is shown comes from
            // AffirmStackVisibility.
            set.Bind(AffirmContainer).For("Tag").To(vm => vm.TagName);
            set.Bind(AffirmContainer).For("Visibility").To(vm => vm.AffirmStackVisibility);

            set.Apply();
        }

        [Outlet]
        UIStackView AffirmContainer { get; set; }

        [Outlet]
        UILabel AffirmPromoLabel { get; set; }

        [Outlet]
        UILabel InStockLabel { get; set; }

        /// <summary>
        /// LeadingConstraint, TrailingConstraint and ParentView come from the nib and take no
        /// bindings in this cell.
        /// </summary>
        [Outlet]
        NSLayoutConstraint LeadingConstraint { get; set; }

        [Outlet]
        UILabel NameLabel { get; set; }

        [Outlet]
        UIView ParentView { get; set; }

        [Outlet]
        UILabel PriceLabel { get; set; }

        [Outlet]
        MvxLazyImageLoadingView ProductImage { get; set; }

        [Outlet]
        UILabel StrikeDownPriceLabel { get; set; }

        [Outlet]
        UILabel SubscriptionAvailableLabel { get; set; }

        [Outlet]
        UIStackView SubscriptionEligibilityContainerView { get; set; }

        [Outlet]
        NSLayoutConstraint TrailingConstraint { get; set; }

        /// <summary>
        /// Disposes each outlet that is still set and clears it, so repeated calls are harmless.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (AffirmContainer != null)
            {
                AffirmContainer.Dispose();
                AffirmContainer = null;
            }

            if (AffirmPromoLabel != null)
            {
                AffirmPromoLabel.Dispose();
                AffirmPromoLabel = null;
            }

            if (InStockLabel != null)
            {
                InStockLabel.Dispose();
                InStockLabel = null;
            }

            if (LeadingConstraint != null)
            {
                LeadingConstraint.Dispose();
                LeadingConstraint = null;
            }

            if (NameLabel != null)
            {
                NameLabel.Dispose();
                NameLabel = null;
            }

            if (ParentView != null)
            {
                ParentView.Dispose();
                ParentView = null;
            }

            if (PriceLabel != null)
            {
                PriceLabel.Dispose();
                PriceLabel = null;
            }

            if (ProductImage != null)
            {
                ProductImage.Dispose();
                ProductImage = null;
            }

            if (StrikeDownPriceLabel != null)
            {
                StrikeDownPriceLabel.Dispose();
                StrikeDownPriceLabel = null;
            }

            if (SubscriptionAvailableLabel != null)
            {
                SubscriptionAvailableLabel.Dispose();
                SubscriptionAvailableLabel = null;
            }

            if (SubscriptionEligibilityContainerView != null)
            {
                SubscriptionEligibilityContainerView.Dispose();
                SubscriptionEligibilityContainerView = null;
            }

            if (TrailingConstraint != null)
            {
                TrailingConstraint.Dispose();
                TrailingConstraint = null;
            }
        }
    }
}
