/*
 * Debug info table cell. It shows the view model's explicit and implicit info texts, shows or
 * hides the implicit field by a flag, and sends button taps to the view model's action command.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModel.Analytics;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(DebugInfoTableViewCell))]
    public class DebugInfoTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var set = this.CreateBindingSet<DebugInfoTableViewCell, DebugInfoCellViewModel>();
            set.Bind(ExplicitInfoLabel).To(vm => vm.ExplicitInfo);
            // ImplicitLabel is a UITextField, so a binding with no For targets its text.
            set.Bind(ImplicitLabel).To(vm => vm.ImplicitInfo);
            // BindVisible sets Hidden to the inverse of the value, so ShowImplicitInfo false hides
            // the field even when ImplicitInfo has text.
            set.Bind(ImplicitLabel).For(v => v.BindVisible()).To(vm => vm.ShowImplicitInfo);
            // The version row's hidden line shows from the fifth tap on.
            set.Bind(DebugButton).To(vm => vm.ActionCommand);
            set.Apply();
        }

        [Outlet]
        UIButton DebugButton { get; set; }

        [Outlet]
        UILabel ExplicitInfoLabel { get; set; }

        [Outlet]
        UITextField ImplicitLabel { get; set; }

        /// <summary>
        /// Disposes and nulls each outlet that is set, leaving unconnected ones alone.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (DebugButton != null)
            {
                DebugButton.Dispose();
                DebugButton = null;
            }

            if (ExplicitInfoLabel != null)
            {
                ExplicitInfoLabel.Dispose();
                ExplicitInfoLabel = null;
            }

            if (ImplicitLabel != null)
            {
                ImplicitLabel.Dispose();
                ImplicitLabel = null;
            }
        }
    }
}
