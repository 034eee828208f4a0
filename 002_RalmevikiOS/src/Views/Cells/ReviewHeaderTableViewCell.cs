/*
 * Header cell for a reviews section that binds a review-count button, an average-score star
 * control and a subscription note to a ReviewHeaderCellViewModel. All values arrive through the
 * MvvmCross bindings in ApplyBindings, and Setup adds nothing.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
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
            var bindingSetup = this.CreateBindingSet<ReviewHeaderTableViewCell, ReviewHeaderCellViewModel>();

            // The count text passes through the converter registered as CapitaliseAllWords before
            // it becomes the button's Title. It is not shown exactly as the view model gives it.
            bindingSetup.Bind(NumberOfReviewsButton).For("Title").To(r => r.NumberOfStarsText).WithConversion("CapitaliseAllWords");
            bindingSetup.Bind(SubscriptionText).To(r => r.SubscriptionText);
            // The container is hidden while the product offers no subscription.
            bindingSetup.Bind(SubscriptionContainer).For("Hidden").To(r => r.IsSubscriptionEnabled).WithConversion("InvertedBool");
            // The star control takes the average rating through its Value property.
            bindingSetup.Bind(ReviewStars).For(nameof(ReviewStars.Value)).To(r => r.AverageReviewScore);

            // None of the four bindings take effect until Apply runs.
            bindingSetup.Apply();
        }

        #region Designer Outlets

        /// <summary>
        /// Each outlet name must match a connection in the cell's interface file, and the bindings
        /// above target these properties.
        /// </summary>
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
