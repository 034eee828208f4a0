/*
 * Binds a table row's page-title label and close button to CloseCellViewModel, so the label shows
 * PageTitle and a tap on the button runs OnClosedCommand.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>A page title with a close button (CloseCellViewModel).</summary>
    [Register("CloseTableViewCell")]
    public class CloseTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<CloseTableViewCell, CloseCellViewModel>();
            // With no For, MvvmCross binds each view's default target: the label's text here and
            // the button's tap below.
            set.Bind(PageTitleLabel).To(vm => vm.PageTitle);
            set.Bind(CloseButton).To(vm => vm.OnClosedCommand);
            set.Apply();
        }

        [Outlet]
        UILabel PageTitleLabel { get; set; }

        [Outlet]
        UIButton CloseButton { get; set; }
    }
}
