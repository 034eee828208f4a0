using Foundation;
using UIKit;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Header row for a product's reviews list, bound to a ReviewsHeaderModel.
    /// </summary>
    [Register("ReviewHeaderTableViewCell")]
    public class ReviewHeaderTableViewCell : BaseTableViewCell
    {
        static ReviewHeaderTableViewCell()
        { }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
            var bindingSetup = this.CreateBindingSet<ReviewHeaderTableViewCell, ReviewsHeaderModel>();

            // The review count is shown as the button title, passed through the CapitaliseAllWords
            // converter.
            bindingSetup.Bind(NumberOfReviewsButton).For("Title").To(r => r.NumberOfReviewsText).WithConversion("CapitaliseAllWords");
            bindingSetup.Bind(SubscriptionText).To(r => r.SubscriptionText);
            // Hidden is bound directly to DisplaySubscription with no inverting converter, so the
            // container is hidden when that value is true.
            bindingSetup.Bind(SubscriptionContainer).For("Hidden").To(r => r.DisplaySubscription);
            // The star control takes the overall rating through its Rating property.
            bindingSetup.Bind(ReviewStars).For("Rating").To(r => r.OverallStarRating);

            bindingSetup.Apply();
        }

        #region Designer Outlets

        [Outlet]
        UIButton NumberOfReviewsButton { get; set; }

        [Outlet]
        ReviewStars ReviewStars { get; set; }

        [Outlet]
        UIView SubscriptionContainer { get; set; }

        [Outlet]
        UILabel SubscriptionText { get; set; }

        #endregion
        private void ReleaseDesignerOutlets()
        {
        }
    }
}
