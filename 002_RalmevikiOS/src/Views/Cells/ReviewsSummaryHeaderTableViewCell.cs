/*
 * Header cell for a review summary, bound to a ReviewsSummaryHeaderCellViewModel. It has five
 * progress bars, one per star level, each with its own title label, plus a title, subtitle and
 * star control for the average score. Each bar gets its own percentage and title, but all five
 * share the single ProgressBarColor for their gradient. Custom properties such as Percentage,
 * GradientColorStart and GradientColorEnd are named as strings, so a mismatch there shows up only
 * when the bindings run.
 */
using Foundation;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("ReviewsSummaryHeaderTableViewCell")]
    public class ReviewsSummaryHeaderTableViewCell : BaseTableViewCell
    {
        static ReviewsSummaryHeaderTableViewCell()
        { }

        protected override void ApplyBindings()
        {
            var bindingSetup = this.CreateBindingSet<ReviewsSummaryHeaderTableViewCell, ReviewsSummaryHeaderCellViewModel>();

            // Each bar takes the percentage for its own star level through Percentage; the
            // outlet names must match the star counts.
            bindingSetup.Bind(ProgressFiveBar).For("Percentage").To(vm => vm.BarFiveProgress);
            bindingSetup.Bind(ProgressFourBar).For("Percentage").To(vm => vm.BarFourProgress);
            bindingSetup.Bind(ProgressOneBar).For("Percentage").To(vm => vm.BarOneProgress);
            bindingSetup.Bind(ProgressThreeBar).For("Percentage").To(vm => vm.BarThreeProgress);
            bindingSetup.Bind(ProgressTwoBar).For("Percentage").To(vm => vm.BarTwoProgress);
            // The titles bind from one up to five, while the percentages above run from five down.
            // Only the pairing of each outlet with its property matters, not the order of the
            // lines.
            bindingSetup.Bind(BarOneTitle).To(vm => vm.BarTitleOne);
            bindingSetup.Bind(BarTwoTitle).To(vm => vm.BarTitleTwo);
            bindingSetup.Bind(BarThreeTitle).To(vm => vm.BarTitleThree);
            bindingSetup.Bind(BarFourTitle).To(vm => vm.BarTitleFour);
            bindingSetup.Bind(BarFiveTitle).To(vm => vm.BarTitleFive);
            // Ten bindings feed ProgressBarColor to both gradient ends of all five bars. Each
            // bar's start and end colour are therefore always equal, and one change in the view
            // model recolours every bar.
            bindingSetup.Bind(ProgressOneBar).For("GradientColorStart").To(vm => vm.ProgressBarColor);
            bindingSetup.Bind(ProgressOneBar).For("GradientColorEnd").To(vm => vm.ProgressBarColor);
            bindingSetup.Bind(ProgressTwoBar).For("GradientColorStart").To(vm => vm.ProgressBarColor);
            bindingSetup.Bind(ProgressTwoBar).For("GradientColorEnd").To(vm => vm.ProgressBarColor);
            bindingSetup.Bind(ProgressThreeBar).For("GradientColorStart").To(vm => vm.ProgressBarColor);
            bindingSetup.Bind(ProgressThreeBar).For("GradientColorEnd").To(vm => vm.ProgressBarColor);
            bindingSetup.Bind(ProgressFourBar).For("GradientColorStart").To(vm => vm.ProgressBarColor);
            bindingSetup.Bind(ProgressFourBar).For("GradientColorEnd").To(vm => vm.ProgressBarColor);
            bindingSetup.Bind(ProgressFiveBar).For("GradientColorStart").To(vm => vm.ProgressBarColor);
            bindingSetup.Bind(ProgressFiveBar).For("GradientColorEnd").To(vm => vm.ProgressBarColor);

            // Title names the average rating, and Subtitle gives it with the number of reviews.
            bindingSetup.Bind(Title).To(vm => vm.Title);
            bindingSetup.Bind(Subtitle).To(vm => vm.Subtitle);
            // The stars show the average rounded to the nearest half.
            bindingSetup.Bind(TitleStars).For("Value").To(vm => vm.AverageReviewScore);

            // Apply activates all twenty-three bindings in one step.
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

        /// <summary>
        /// ProgressBarView is a custom control; Percentage, GradientColorStart and GradientColorEnd
        /// are the properties the bindings above set on it by name.
        /// </summary>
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

        /// <summary>
        /// TitleStars takes the average score through Value, named as a string, just as the review
        /// cell's star control does.
        /// </summary>
        [Outlet]
        ReviewStars TitleStars { get; set; }

        #endregion
        private void ReleaseDesignerOutlets()
        {
        }
    }
}
