/*
 * Row that offers adding a payment card. ApplyBindings runs the base step, then sets the icon from
 * an image name string. It also gives the button an attributed title from HTML-style text, a tint
 * from a color string and a tap that runs AddNewCardButtonCommand.
 */
using Foundation;
using Ralmevik.DTO.Constants;
using Ralmevik.DTO.Responses;
using Ralmevik.iOS.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModel.PaymentMethods;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;
using static Ralmevik.iOS.ViewModel.PaymentMethods.AddNewPaymenttViewModel;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("AddNewPaymentTableViewCell")]
    public partial class AddNewPaymentTableViewCell : BaseTableViewCell
    {
        static AddNewPaymentTableViewCell() {}

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var set = CreateBindingSet<AddNewPaymentTableViewCell, AddNewPaymenttViewModel>();
            set.Bind(AddImageView).For(v => v.Image).To(vm => vm.Image).WithConversion(StringToUIImageValueConverter.Instance);
            // The title is set for the normal state only; other button states fall back to the
            // normal-state title, as UIKit does when a state has none.
            set.Bind(AddNewCarButton).For(v => v.AttributedTitle(UIControlState.Normal)).To(vm => vm.Text).WithConversion(MutableAttributeHtmlStringValueConverter.Instance);
            set.Bind(AddNewCarButton).For(v => v.TintColor).To(vm => vm.TextColour).WithConversion(StringToUIColorValueConverter.Instance);
            // With no For, the binding targets the button's tap, so each tap runs
            // AddNewCardButtonCommand of the row's view model.
            set.Bind(AddNewCarButton).To(vm => vm.AddNewCardButtonCommand);
            set.Apply();

        }

        [Outlet]
        UIImageView AddImageView { get; set; }

        [Outlet]
        UIButton AddNewCarButton { get; set; }

        /// <summary>
        /// Disposes and clears both outlets when set, so a second call does nothing.
        /// </summary>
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
