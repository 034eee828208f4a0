/*
 * Table cell for an address in the order summary, bound to OrderSummaryAddressCellViewModel under
 * the alias ShippingAddressViewModel. It shows the address name, street, city-state-zip, a type
 * pill and an edit button. The single property AddressTypeTitle drives the pill's text, fill and
 * border, the last two through converters. RoundBottom sets RootView's corners from outside, and
 * ReleaseDesignerOutlets disposes the outlets.
 */
using Foundation;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Order;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using UIKit;
using MvvmCross.Platforms.Ios.Binding;
using ShippingAddressViewModel = Ralmevik.Core.ViewModels.Cells.OrderSummaryAddressCellViewModel;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("OrderSummaryAddressTableViewCell")]
    public class OrderSummaryAddressTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// Same rule as in OrderShippingInfoTableViewCell. A value of 1 rounds RootView's two MinY
        /// corners with the medium radius. Any other value leaves all four corners square.
        /// </summary>
        public int RoundBottom
        {
            set
            {
                if (value == 1)
                {
                    RootView.Layer.CornerRadius = Style.ViewCornerRadMedium;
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
            // The view-model member is spelled EditAdressCommand; nameof keeps this binding in
            // step with that spelling.
            EditAddressButton.Bind(nameof(EditAddressButton.TouchUpInside),
                nameof(ShippingAddressViewModel.EditAdressCommand));
            // The button says whether the address is added or edited.
            EditAddressButton.Bind(EditAddressButton.BindTitle(), nameof(ShippingAddressViewModel.ButtonTitle));

            AddressNameLabel.Bind(nameof(AddressNameLabel.Text), nameof(ShippingAddressViewModel.AddressName));
            AddressLabel.Bind(nameof(AddressLabel.Text), nameof(ShippingAddressViewModel.Address));
            CityStateZipLabel.Bind(nameof(CityStateZipLabel.Text), nameof(ShippingAddressViewModel.CityStateZip));
            AddressTypeLabel.Bind(nameof(AddressTypeLabel.Text),
                nameof(ShippingAddressViewModel.AddressTypeTitle));
            // The fill colour is worked out from the type title's text by
            // CartCategoryPillBackgroundColorValueConverter, so the text, fill and border all
            // change together.
            AddressTypeLabel.Bind(nameof(AddressTypeLabel.BackgroundColor),
                nameof(ShippingAddressViewModel.AddressTypeTitle), new CartCategoryPillBackgroundColorValueConverter());
            // The pill's border is the label layer's border colour ("Layer.BorderColor").
            AddressTypeLabel.Bind(AddressTypeLabel.BindLayerColor(),
                nameof(ShippingAddressViewModel.AddressTypeTitle), new CartCategoryLabelBorderConverter());
        }

        /// <summary>
        /// Disposes and nulls each outlet that is set.
        /// </summary>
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
