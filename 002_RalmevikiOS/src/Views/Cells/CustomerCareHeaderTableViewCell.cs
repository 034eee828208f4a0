/*
 * Shows a customer care header row. HeaderLabel, HelpMessageLabel and StatusLabel take Title,
 * HelpMessage and Status from CustomerCareHeaderCellViewModel. The help and status labels each
 * bind their visibility to the same string as their text.
 */
using FFImageLoading.Cirrious;
using FFImageLoading.Helpers;
using Foundation;
using Ralmevik.CareAccountLib.Entities;
using Ralmevik.CareAccountLib.Services;
using Ralmevik.Common;
using Ralmevik.Core.Services;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.DataSource;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.SAL.Services;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Binding.BindingContext;
using UIKit;


namespace Ralmevik.iOS.Views.Cells
{
    [Foundation.Register("CustomerCareHeaderTableViewCell")]
    public partial class CustomerCareHeaderTableViewCell : BaseTableViewCell
    {

        /// <summary>
        /// Header for one account setup step; all text comes from the customer care view model.
        /// </summary>
        protected override void ApplyBindings()
        {

            var set = this.CreateBindingSet<CustomerCareHeaderTableViewCell, Core.ViewModels.Cells.CustomerCareHeaderCellViewModel>();

            // No target property is named, so Title goes to the label's default binding target,
            // its text.
            set.Bind(HeaderLabel).To(vm => vm.Title);

            set.Bind(HelpMessageLabel).To(vm => vm.HelpMessage);
            // Visibility goes through StringNotEmptyToVisibilityConverter on the HelpMessage
            // string itself, so the text and the visibility update from one source; the status
            // label below follows the same pattern.
            set.Bind(HelpMessageLabel).For("Visibility").To(vm => vm.HelpMessage).WithConversion(new StringNotEmptyToVisibilityConverter());

            set.Bind(StatusLabel).To(vm => vm.Status);

            set.Bind(StatusLabel).For("Visibility").To(vm => vm.Status).WithConversion(new StringNotEmptyToVisibilityConverter());

            set.Apply();

        }
    }
}
