/*
 * Deal list row. An MvvmCross binding set fills three labels, loads an icon from a URL into a
 * lazy-loading image view, and shows or hides a chevron. After that, the icon is rounded and the
 * selection highlight is turned off.
 */
using UIKit;
using Foundation;
using Ralmevik.Core.Intefaces.ViewModel.AppShortcutOffer;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("MemberDealListTableViewCell")]
    public class MemberDealListTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<MemberDealListTableViewCell, Ralmevik.Core.ViewModels.Cells.MemberDealListCellViewModel>();
            set.Bind(TitleLabel).To(vm => vm.TitleLabelText);
            set.Bind(DescriptionLabel).To(vm => vm.DescriptionLabelText);
            set.Bind(ExpirationDateLabel).To(vm => vm.ExpirationLabelText);
            // The binding targets the image view's ImageUrl property, so the view model supplies a
            // URL source rather than an image.
            set.Bind(MvxImageView).For(v => v.ImageUrl).To(vm => vm.IconImageViewSource);
            // BindVisible ties the chevron to ChevronVisible, so the chevron is hidden whenever
            // that value is false.
            set.Bind(Chevron).For(v => v.BindVisible()).To(vm => vm.ChevronVisible);
            set.Apply();

            // An 18-point radius with MasksToBounds clips the loaded icon to rounded corners.
            MvxImageView.Layer.CornerRadius = 18f;
            MvxImageView.Layer.MasksToBounds = true;
            MvxImageView.SetImageWithAuth();
            // Tapping the row draws no highlight.
            SelectionStyle = UITableViewCellSelectionStyle.None;
        }

        [Outlet]
        private UIImageView Chevron { get; set; }

        [Outlet]
        private UILabel DescriptionLabel { get; set; }

        [Outlet]
        private UILabel ExpirationDateLabel { get; set; }

        [Outlet]
        private MvxLazyImageLoadingView MvxImageView { get; set; }

        [Outlet]
        private UILabel TitleLabel { get; set; }

        /// <summary>
        /// Disposes and clears the five outlets, skipping any that are already null.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (Chevron != null)
            {
                Chevron.Dispose();
                Chevron = null;
            }

            if (DescriptionLabel != null)
            {
                DescriptionLabel.Dispose();
                DescriptionLabel = null;
            }

            if (ExpirationDateLabel != null)
            {
                ExpirationDateLabel.Dispose();
                ExpirationDateLabel = null;
            }

            if (MvxImageView != null)
            {
                MvxImageView.Dispose();
                MvxImageView = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }
        }
    }
}
