using Foundation;
using Ralmevik.DTO.Constants;
using Ralmevik.DTO.Responses;
using Ralmevik.iOS.View.Base;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Table cell for the add-payment row: an icon and a button with the row's title, bound to
    /// AddNewPaymentCellViewModel.
    /// </summary>
    [Register("AddNewPaymentTableViewCell")]
    public class AddNewPaymentTableViewCell : BaseTableViewCell
    {
        static AddNewPaymentTableViewCell() {}

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var set = this.CreateBindingSet<AddNewPaymentTableViewCell, AddNewPaymentCellViewModel>();
            set.Bind(AddNewCarButton).For(v => v.BindTitle()).To(vm => vm.Title);
            set.Bind(AddNewCarButton).To(vm => vm.AddNewCardButtonCommand);
            set.Apply();

        }

        [Outlet]
        UIImageView AddImageView { get; set; }

        [Outlet]
        UIButton AddNewCarButton { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (AddImageView != null)
            {
                AddImageView.Dispose();
                AddImageView = null;
            }

            if (AddNewCarButton != null)
            {
                AddNewCarButton.Dispose();
                AddNewCarButton = null;
            }
        }
    }
}
