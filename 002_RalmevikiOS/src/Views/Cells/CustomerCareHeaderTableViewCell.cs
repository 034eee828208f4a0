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

using static Ralmevik.SAL.Services.APIConnection;

namespace Ralmevik.iOS.Views.Cells
{
    [Foundation.Register("CustomerCareHeaderTableViewCell")]
    public partial class CustomerCareHeaderTableViewCell : BaseTableViewCell
    {

        /// <summary>
        /// Header for one account setup step; all text comes from AccountSetupPosition.
        /// </summary>
        protected override void ApplyBindings()
        {

            var set = this.CreateBindingSet<CustomerCareHeaderTableViewCell, CustomerCareAccountSetupDataModel.CustomerCareAccountSetupDataModelHeaderCell>();

            set.Bind(HeaderLabel).To(vm => vm.AccountSetupPosition.headerText);

            set.Bind(HelpMessageLabel).To(vm => vm.AccountSetupPosition.helpText);
            // The help label and the status label collapse when their string is empty, so a step
            // with no help text or position takes no space.
            set.Bind(HelpMessageLabel).For("Visibility").To(vm => vm.AccountSetupPosition.helpText).WithConversion(new StringNotEmptyToVisibilityConverter());

            // position is bound as label text and checked with a string converter, so it is
            // expected to be a string.
            set.Bind(StatusLabel).To(vm => vm.AccountSetupPosition.position);

            set.Bind(StatusLabel).For("Visibility").To(vm => vm.AccountSetupPosition.position).WithConversion(new StringNotEmptyToVisibilityConverter());

            set.Apply();

        }
    }
}
