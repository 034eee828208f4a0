using Foundation;
using Ralmevik.iOS.Common.Extensions;
using Ralmevik.iOS.Common.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.ViewModels;

using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("SelectedPlainTextTableViewCell")]
    public class SelectedPlainTextTableViewCell : BaseTableViewCell
    {
        static SelectedPlainTextTableViewCell()
        {
        }

        /// <summary>
        /// Binds the label to SubTitle only; the cell shows no title.
        /// </summary>
        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<SelectedPlainTextTableViewCell, SelectedCategoryViewModel>();
            set.Bind(this.CustomTextLabel).To(vm => vm.SubTitle);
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
