using Foundation;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Summary header showing the review breakdown: one progress bar for each star level, plus the
    /// overall rating.
    /// </summary>
    [Register("ReviewsSummaryHeaderTableViewCell")]
    public class ReviewsSummaryHeaderTableViewCell : BaseTableViewCell
    {
        static ReviewsSummaryHeaderTableViewCell()
        { }

        protected override void ApplyBindings()
        {
            var bindingSetup = this.CreateBindingSet<ReviewsSummaryHeaderTableViewCell, ProductPageModel>();

            // Each bar takes the percentage for its own star level through ProgressPercentage; the
            // outlet names must match the star counts.
            bindingSetup.Bind(ProgressFiveBar).For("ProgressPercentage").To(vm => vm.FiveStarRatingPercentage);
            bindingSetup.Bind(ProgressFourBar).For("ProgressPercentage").To(vm => vm.FourStarRatingPercentage);
            bindingSetup.Bind(ProgressOneBar).For("ProgressPercentage").To(vm => vm.OneStarRatingPercentage);
            bindingSetup.Bind(ProgressThreeBar).For("ProgressPercentage").To(vm => vm.ThreeStarRatingPercentage);
            bindingSetup.Bind(ProgressTwoBar).For("ProgressPercentage").To(vm => vm.TwoStarRatingPercentage);

            // Title shows the total number of reviews, and Subtitle the overall rating as a
            // formatted number.
            bindingSetup.Bind(Title).To(vm => vm.TotalNumberOfReviews);
            bindingSetup.Bind(Subtitle).To(vm => vm.OverallStarRating).WithConversion("FormattedNumber");
            // The stars and the Subtitle share one source value, so they always show the same
            // rating.
            bindingSetup.Bind(TitleStars).For("Rating").To(vm => vm.OverallStarRating);

            bindingSetup.Apply();
        }

        #region Designer Outlets

        [Outlet]
        UILabel BarFiveTitle { get; set; }

        [Outlet]
        UILabel BarFourTitle { get; set; }

        [Outlet]
        UILabel BarOneTitle { get; set; }

        [Outlet]
        UILabel BarThreeTitle { get; set; }

        [Outlet]
        UILabel BarTwoTitle { get; set; }

        [Outlet]
        ProgressBarView ProgressFiveBar { get; set; }

        [Outlet]
        ProgressBarView ProgressFourBar { get; set; }

        [Outlet]
        ProgressBarView ProgressOneBar { get; set; }

        [Outlet]
        ProgressBarView ProgressThreeBar { get; set; }

        [Outlet]
        ProgressBarView ProgressTwoBar { get; set; }

        [Outlet]
        UILabel Subtitle { get; set; }

        [Outlet]
        UILabel Title { get; set; }

        [Outlet]
        ReviewStars TitleStars { get; set; }

        #endregion
        private void ReleaseDesignerOutlets()
        {
        }
    }
}
