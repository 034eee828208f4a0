/*
 * Promotion card cell bound to a PerksPromoCellViewModel. The header, description and expiry texts
 * each come from a single property, and the image view is given ImageUrl. Three colours (header
 * text, image background and card background) come from named converters, each of which receives
 * the whole view model. Outlets come from the designer layout and are disposed and nulled in
 * ReleaseDesignerOutlets.
 */
using Foundation;
using Ralmevik.Core.ViewModels.Cell;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Ios;
using UIKit;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("PerksPromoTableViewCell")]
    public class PerksPromoTableViewCell : BaseTableViewCell
    {
        static PerksPromoTableViewCell()
        {

        }

        protected override void Setup()
        {
            base.Setup();
            // A zero separator inset runs the separator line across the full width of the cell.
            SeparatorInset = UIEdgeInsets.Zero;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var bindingSet = this.CreateBindingSet<PerksPromoTableViewCell, PerksPromoCellViewModel>();
            bindingSet.Bind(HeaderLabel).For(x => x.Text).To(x => x.HeaderTitle);
            // The header colour binding passes the whole view model, not a colour property, to the
            // converter registered as MvxColor.
            bindingSet.Bind(HeaderLabel).For(x => x.TextColor).To(x => x).WithConversion("MvxColor");
            bindingSet.Bind(DescriptionLabel).For(x => x.Text).To(x => x.Description);
            bindingSet.Bind(ExpiryDateLabel).For(x => x.Text).To(x => x.DateExpiration);
            // PromoImage receives the URL string through its ImageUrl property rather than an
            // image object.
            bindingSet.Bind(PromoImage).For(x => x.ImageUrl).To(x => x.ImageUrl);
            // The image background and the card background below both use named converters fed the
            // whole view model, the same pattern as the header colour.
            bindingSet.Bind(PromoImage).For(v => v.BackgroundColor).To(x => x).WithConversion("DefaultPromoImageBackgroundColor");
            bindingSet.Bind(MainView).For(v => v.BackgroundColor).To(vm => vm).WithConversion("BackgroundColor");
            bindingSet.Apply();
        }

        [Outlet]
        private UILabel DescriptionLabel { get; set; }

        [Outlet]
        private UILabel ExpiryDateLabel { get; set; }

        [Outlet]
        private UILabel HeaderLabel { get; set; }

        [Outlet]
        private UIView MainView { get; set; }

        [Outlet]
        private MvxLazyImageLoadingView PromoImage { get; set; }

        /// <summary>
        /// Each outlet is disposed and then nulled; the null checks make a second call skip outlets
        /// that are already released.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (DescriptionLabel != null)
            {
                DescriptionLabel.Dispose();
                DescriptionLabel = null;
            }

            if (ExpiryDateLabel != null)
            {
                ExpiryDateLabel.Dispose();
                ExpiryDateLabel = null;
            }

            if (HeaderLabel != null)
            {
                HeaderLabel.Dispose();
                HeaderLabel = null;
            }

            if (MainView != null)
            {
                MainView.Dispose();
                MainView = null;
            }

            if (PromoImage != null)
            {
                PromoImage.Dispose();
                PromoImage = null;
            }
        }
    }
}
