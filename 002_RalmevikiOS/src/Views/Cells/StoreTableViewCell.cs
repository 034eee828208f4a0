/*
 * Fills one store row from its StoreCellViewModel through MvvmCross bindings: name, two address
 * lines, distance, phone, and a marker view shown only for the user's own store.
 */
using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.Enums;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.Extensions.Extensions;
using Ralmevik.Extensions.iOS.Extensions;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding;
using MvvmCross.Platforms.Ios.Binding;
using System.Web;

namespace Ralmevik.iOS.Views.Cells
{
    public partial class StoreTableViewCell : BaseMyStoreTableViewCell<StoreCellViewModel>
    {
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            // Lambda paths in this typed set are compile-checked, but the phone path is a bare
            // name string resolved against the DataContext.
            var set = this.CreateBindingSet<StoreTableViewCell, StoreCellViewModel>();
            set.Bind(StoreName).To(vm => vm.StoreName);
            set.Bind(Street1Label).To(vm => vm.AddressLine1);
            set.Bind(Address2Label).To(vm => vm.AddressLine2);
            set.Bind(DistanceLabel).To(vm => vm.DistanceInMiles);
            // The account's store card (StoreDetailHeaderCellViewModel) has the store's phone.
            set.Bind(PhoneNumberLabel).To(nameof(Ralmevik.Core.ViewModels.Cells.StoreDetailHeaderCellViewModel.Phone));
            set.Bind(MyStoreContainerView).For(v => v.BindVisible()).To(vm => vm.IsMyStore);
            // None of the set's bindings take effect until Apply runs.
            set.Apply();
        }
    }
}
