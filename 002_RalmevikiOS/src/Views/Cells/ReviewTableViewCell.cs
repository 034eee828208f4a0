using Foundation;
using UIKit;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.ProductReviews;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Cell for a single product review, bound to a ProductReviewModel.
    /// </summary>
    [Register("ReviewTableViewCell")]
    public class ReviewTableViewCell : BaseTableViewCell
    {
        static ReviewTableViewCell()
        { }

        protected override void ApplyBindings()
        {
            var bindingSetup = this.CreateBindingSet<ReviewTableViewCell, ProductReviewModel>();

            bindingSetup.Bind(Content).To(vm => vm.ReviewText);
            // The stars show this review's own rating, not the product's overall rating.
            bindingSetup.Bind(ReviewStars).For("Rating").To(vm => vm.ReviewRating);
            bindingSetup.Bind(Subtitle).To(vm => vm.SubtitleText);
            // Title uses CreatedTitleText; the subtitle and body text are bound as plain strings.
            bindingSetup.Bind(Title).To(vm => vm.CreatedTitleText);

            bindingSetup.Apply();
        }

        #region Designer Outlets

        [Outlet]
        UILabel Content { get; set; }

        [Outlet]
        Ralmevik.iOS.CustomControls.ReviewStars ReviewStars { get; set; }

        [Outlet]
        UILabel Subtitle { get; set; }

        [Outlet]
        UILabel Title { get; set; }
        #endregion
        private void ReleaseDesignerOutlets()
        {
        }
    }
}
