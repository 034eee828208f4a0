/*
 * Binds a review's title, subtitle, body text and star score from a ReviewCellViewModel through
 * MvvmCross in ApplyBindings.
 */
using Foundation;
using UIKit;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Cell for a single product review, bound to a ReviewCellViewModel.
    /// </summary>
    [Register("ReviewTableViewCell")]
    public class ReviewTableViewCell : BaseTableViewCell
    {
        static ReviewTableViewCell()
        { }

        protected override void ApplyBindings()
        {
            var bindingSetup = this.CreateBindingSet<ReviewTableViewCell, ReviewCellViewModel>();

            bindingSetup.Bind(Content).To(vm => vm.Content);
            // The score goes to the ReviewStars control's Value property, named here as a string.
            // A renamed property would therefore fail only when the binding runs, not at build
            // time.
            bindingSetup.Bind(ReviewStars).For("Value").To(vm => vm.Score);
            bindingSetup.Bind(Subtitle).To(vm => vm.Subtitle);
            // The subtitle and body text are bound as plain strings.
            bindingSetup.Bind(Title).To(vm => vm.Title);

            // Apply activates the four bindings.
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
