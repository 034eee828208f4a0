/*
 * Shows an error row whose label displays ErrorCellViewModel.Error. BaseTableViewCell calls
 * ApplyBindings after the nib loads; IconImageView is not bound.
 */
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Reusable
{
    [Register("ErrorTableViewCell")]
    public class ErrorTableViewCell : BaseTableViewCell
    {
        static ErrorTableViewCell()
        {
        }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<ErrorTableViewCell, Ralmevik.Core.ViewModels.Cells.ErrorCellViewModel>();
            // No For is given, so the label binds through its default target, which for a UILabel
            // is Text.
            set.Bind(ErrorLabel).To(vm => vm.Error);
            set.Apply();
        }

        #region Outlets
#pragma warning disable 0169, 0414, 0649
        [Outlet]
        UILabel ErrorLabel { get; set; }
        [Outlet]
        UIImageView IconImageView { get; set; }
#pragma warning restore 0169, 0414, 0649
        #endregion

        void ReleaseDesignerOutlets()
        {
        }
    }
}
