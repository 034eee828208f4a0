/*
 * Header row of an edit form. It binds a header label and a sub text label to an
 * EditFormHeaderCellViewModel, and the view model's flag shows or hides the sub text.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(EditFormHeaderTableViewCell))]
    public class EditFormHeaderTableViewCell : BaseTableViewCell
    {
        protected override void Setup()
        {
            base.Setup();
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<EditFormHeaderTableViewCell, EditFormHeaderCellViewModel>();
            set.Bind(HeaderTextLabel).To(vm => vm.HeaderText);
            set.Bind(SubTextLabel).To(vm => vm.SubText);
            // BindVisible sets Hidden to the inverse, so IsSubTextVisible false hides the label
            // even when SubText has text.
            set.Bind(SubTextLabel).For(v => v.BindVisible()).To(vm => vm.IsSubTextVisible);
            set.Apply();
        }

        [Outlet]
        UILabel HeaderTextLabel { get; set; }

        [Outlet]
        UILabel SubTextLabel { get; set; }

        /// <summary>
        /// Each outlet is disposed and nulled only if it is set.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (HeaderTextLabel != null)
            {
                HeaderTextLabel.Dispose();
                HeaderTextLabel = null;
            }

            if (SubTextLabel != null)
            {
                SubTextLabel.Dispose();
                SubTextLabel = null;
            }
        }
    }
}
