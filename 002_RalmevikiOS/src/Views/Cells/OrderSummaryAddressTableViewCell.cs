using Foundation;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Order;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using UIKit;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Address summary cell bound to an OrderSummaryAddressCellViewModel.
    /// </summary>
    [Register("OrderSummaryAddressTableViewCell")]
    public class OrderSummaryAddressTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// Same rule as the shipping cell: 1 rounds the top corners only, and anything else makes
        /// them square.
        /// </summary>
        public int RoundBottom
        {
            set
            {
                if (value == 1)
                {
                    RootView.Layer.CornerRadius = BaseDimensions.BoxCornerRadius;
                    RootView.Layer.MaskedCorners = CoreAnimation.CACornerMask.MinXMinYCorner | CoreAnimation.CACornerMask.MaxXMinYCorner;
                }
                else
                {
                    RootView.Layer.CornerRadius = 0;
                    RootView.Layer.MaskedCorners = 0;
                }
            }
        }

        [Outlet]
        UILabel AddressLabel { get; set; }

        [Outlet]
        UILabel AddressNameLabel { get; set; }

        [Outlet]
        UILabel AddressTypeLabel { get; set; }

        [Outlet]
        UILabel CityStateZipLabel { get; set; }

        [Outlet]
        UIButton EditAddressButton { get; set; }

        [Outlet]
        UIView RootView { get; set; }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<OrderSummaryAddressTableViewCell, Ralmevik.Core.ViewModels.Cells.OrderSummaryAddressCellViewModel>();
            set.Bind(EditAddressButton).To(vm => vm.EditAdressCommand);
            set.Bind(EditAddressButton).For(v => v.BindTitle()).To(vm => vm.ButtonTitle);
            set.Bind(AddressNameLabel).To(vm => vm.AddressName);
            set.Bind(AddressLabel).To(vm => vm.Address);
            set.Bind(CityStateZipLabel).To(vm => vm.CityStateZip);
            // The title says which address this is (shipping or billing).
            set.Bind(AddressTypeLabel).To(vm => vm.AddressTypeTitle);
            set.Apply();
        }

        private void ReleaseDesignerOutlets()
        {
            if (AddressLabel != null)
            {
                AddressLabel.Dispose();
                AddressLabel = null;
            }

            if (AddressNameLabel != null)
            {
                AddressNameLabel.Dispose();
                AddressNameLabel = null;
            }

            if (AddressTypeLabel != null)
            {
                AddressTypeLabel.Dispose();
                AddressTypeLabel = null;
            }

            if (CityStateZipLabel != null)
            {
                CityStateZipLabel.Dispose();
                CityStateZipLabel = null;
            }

            if (EditAddressButton != null)
            {
                EditAddressButton.Dispose();
                EditAddressButton = null;
            }

            if (RootView != null)
            {
                RootView.Dispose();
                RootView = null;
            }
        }
    }
}
