/*
 * Shows a single line of text: the Title of SelectedPlainTextCellViewModel, bound to the cell's
 * label.
 */
using Foundation;
using Ralmevik.iOS.Common.Extensions;
using Ralmevik.iOS.Common.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.ViewModels;

using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("SelectedPlainTextTableViewCell")]
    public class SelectedPlainTextTableViewCell : BaseTableViewCell
    {
        static SelectedPlainTextTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            // One binding set with one binding, applied at once, so the label follows Title for as
            // long as this binding context stays set.
            var set = this.CreateBindingSet<SelectedPlainTextTableViewCell, SelectedPlainTextCellViewModel>();
            set.Bind(this.CustomTextLabel).To(vm => vm.Title);
            set.Apply();
        }

        [Outlet]
        private UILabel CustomTextLabel { get; set; }

        #region Dispose
        private void ReleaseDesignerOutlets()
        {
        }
        #endregion
    }
}
