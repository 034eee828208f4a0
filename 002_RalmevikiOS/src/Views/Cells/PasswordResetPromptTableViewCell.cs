/*
 * Prompt cell whose close image is tied to the view model's DismissCommand. After the base
 * bindings run, the BindTap binding makes a tap on CloseImage execute that command, and Apply
 * makes the binding live. The single outlet comes from the designer layout and is disposed and
 * nulled on release, with a null check so a repeated call does nothing.
 */
using Foundation;
using Ralmevik.Core.ViewModels.Cell;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("PasswordResetPromptTableViewCell")]
    public class PasswordResetPromptTableViewCell : BaseTableViewCell
    {
        static PasswordResetPromptTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var bindingSet = this.CreateBindingSet<PasswordResetPromptTableViewCell, PasswordResetPromptCellViewModel>();


            bindingSet.Bind(CloseImage).For(x => x.BindTap()).To(x => x.DismissCommand);
            bindingSet.Apply();
        }

        [Outlet]
        private UIImageView CloseImage { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (CloseImage != null)
            {
                CloseImage.Dispose();
                CloseImage = null;
            }
        }
    }
}
