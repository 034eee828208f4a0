/*
 * A header cell that binds its header and subtitle labels to the Title and Subtitle of a
 * RemindersHeaderCellViewModel.
 */
using Foundation;
using UIKit;
using CoreGraphics;

using Ralmevik.iOS.View.Base;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("RemindersHeaderTableViewCell")]
    public class RemindersHeaderTableViewCell : BaseTableViewCell
    {
        static RemindersHeaderTableViewCell()
        {
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
        }

        /// <summary>
        /// Unlike most cells here, this override does not call base.ApplyBindings, so the two
        /// bindings below are the only ones this method sets up.
        /// </summary>
        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<RemindersHeaderTableViewCell, RemindersHeaderCellViewModel>();
            set.Bind(HeaderLabel).To(vm => vm.Title);
            set.Bind(SubtitleLabel).To(vm => vm.Subtitle);
            // Neither label updates until Apply runs.
            set.Apply();
        }

        [Outlet]
        private UIView DescriptionView { get; set; }

        [Outlet]
        private UILabel HeaderLabel { get; set; }

        [Outlet]
        private UILabel SubtitleLabel { get; set; }

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
