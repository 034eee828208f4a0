/*
 * Row that summarises reviews and leads to the full list, bound to a
 * ReviewsNavigationCellViewModel. It shows the average score twice, as a number and as stars,
 * along with a count text. A tap anywhere in ContainerView runs the view model's
 * ViewReviewsCommand.
 */
using Foundation;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;
using MvvmCross.Platforms.Ios.Binding;
namespace Ralmevik.iOS.Views.Cells
{
    [Foundation.Register("ReviewsNavigationTableViewCell")]
    public class ReviewsNavigationTableViewCell : BaseTableViewCell
    {
        static ReviewsNavigationTableViewCell()
        { }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
            var bindingSetup = this.CreateBindingSet<ReviewsNavigationTableViewCell, ReviewsNavigationCellViewModel>();

            // The same AverageReviewScore feeds both the number label, through FormattedNumber, and
            // the star control.
            bindingSetup.Bind(AverageOfReviewsLabel).To(r => r.AverageReviewScore).WithConversion("FormattedNumber");
            // The count label shows NumberOfStarsText, the same property the review header cell
            // puts on its button.
            bindingSetup.Bind(NumberOfReviews).To(r => r.NumberOfStarsText);
            // BindTap attaches a tap to the whole container view, so the touch target is the
            // container rather than any single label.
            bindingSetup.Bind(ContainerView).For(v => v.BindTap()).To(r => r.ViewReviewsCommand);
            // Using nameof keeps the target name in step with the ReviewStars property, unlike the
            // string "Value" used in the review cell.
            bindingSetup.Bind(ReviewStars).For(nameof(ReviewStars.Value)).To(r => r.AverageReviewScore);

            bindingSetup.Apply();
        }

        #region Designer Outlets

        [Outlet]
        UILabel AverageOfReviewsLabel { get; set; }

        [Outlet]
        UIView ContainerView { get; set; }

        [Outlet]
        UILabel NumberOfReviews { get; set; }

        [Outlet]
        ReviewStars ReviewStars { get; set; }

        private void ReleaseDesignerOutlets()
        {
        }
        #endregion
    }
}
