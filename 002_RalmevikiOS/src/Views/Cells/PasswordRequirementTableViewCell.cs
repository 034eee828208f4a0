/*
 * Table cell registered under its class name so the designer layout can create it. ApplyBindings
 * runs the base class bindings and then builds a binding set typed against
 * PasswordRequirementCellViewModel. No designer outlets are declared, so ReleaseDesignerOutlets
 * has nothing to release.
 */
using Ralmevik.Core.ViewModels.Cell;
using Ralmevik.iOS.View.Base;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Ios;
using UIKit;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("PasswordRequirementTableViewCell")]
    public class PasswordRequirementTableViewCell : BaseTableViewCell
    {
        static PasswordRequirementTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var bindingSet = this.CreateBindingSet<PasswordRequirementTableViewCell, PasswordRequirementCellViewModel>();
        }

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
