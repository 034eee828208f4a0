/*
 * Table cell for the shipping-address area of an order. It binds the add, update and drop-down
 * buttons to commands of OrderShippingInfoCellViewModel and shows or hides the address block and
 * those buttons from the view model's flags. RoundBottom, set from outside, decides whether
 * MainView gets rounded corners. ReleaseDesignerOutlets disposes every outlet.
 */
using Foundation;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("OrderShippingInfoTableViewCell")]
    public partial class OrderShippingInfoTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// Write-only. A value of 1 rounds MainView's two MinY corners (top-left and top-right for
        /// a UIView's layer) with the medium radius. Any other value, such as 0 or 2, removes both
        /// the radius and the corner mask, so the view is square.
        /// </summary>
        public int RoundBottom
        {
            set
            {
                if (value == 1)
                {
                    MainView.Layer.CornerRadius = Style.ViewCornerRadMedium;
                    MainView.Layer.MaskedCorners = CoreAnimation.CACornerMask.MinXMinYCorner | CoreAnimation.CACornerMask.MaxXMinYCorner;
                }
                else
                {
                    MainView.Layer.CornerRadius = 0;
                    // A mask of 0 lists no corners, so even a later non-zero radius would round
                    // none of them.
                    MainView.Layer.MaskedCorners = 0;
                }
            }
        }

        [Outlet]
        UIButton AddAddressButton { get; set; }
        [Outlet]
        UILabel AddressLabel { get; set; }
        [Outlet]
        UIStackView AddressStackView { get; set; }
        [Outlet]
        UILabel AddressTitle { get; set; }
        [Outlet]
        UILabel BillingAddressLabel { get; set; }
        [Outlet]
        UIStackView BillingAddressStackView { get; set; }
        [Outlet]
        UIImageView CheckBoxButton { get; set; }
        [Outlet]
        UIStackView CheckboxStackView { get; set; }

        [Outlet]
        UIButton DropDownButton { get; set; }
        [Outlet]
        UIView MainView { get; set; }

        [Outlet]
        UILabel StLabel { get; set; }

        [Outlet]
        UIButton UpdateAddressButton { get; set; }

        protected override void Setup()
        {
        }

        /// <summary>
        /// The add and update buttons both run AddUpdateAddressCommand, so the view model, not the
        /// button, must tell the two cases apart.
        /// </summary>
        protected override void ApplyBindings()
        {
            AddAddressButton.Bind(nameof(AddAddressButton.TouchUpInside), nameof(Ralmevik.Core.ViewModels.Cells.OrderShippingInfoCellViewModel.AddUpdateAddressCommand));
            UpdateAddressButton.Bind(nameof(UpdateAddressButton.TouchUpInside), nameof(Ralmevik.Core.ViewModels.Cells.OrderShippingInfoCellViewModel.AddUpdateAddressCommand));
            DropDownButton.Bind(nameof(DropDownButton.TouchUpInside), nameof(Ralmevik.Core.ViewModels.Cells.OrderShippingInfoCellViewModel.AddressDropDownCommand));
            // The source is a string literal rather than nameof, so renaming HasAddress in the
            // view model is not caught at compile time.
            AddressStackView.Bind(nameof(AddressStackView.Hidden), "HasAddress");
            // All three buttons take Hidden straight from CanAddAddress, so they appear and
            // disappear together.
            AddAddressButton.Bind(nameof(AddAddressButton.Hidden), nameof(Ralmevik.Core.ViewModels.Cells.OrderShippingInfoCellViewModel.CanAddAddress));
            DropDownButton.Bind(nameof(DropDownButton.Hidden), nameof(Ralmevik.Core.ViewModels.Cells.OrderShippingInfoCellViewModel.CanAddAddress));
            UpdateAddressButton.Bind(nameof(UpdateAddressButton.Hidden), nameof(Ralmevik.Core.ViewModels.Cells.OrderShippingInfoCellViewModel.CanAddAddress));
        }

        /// <summary>
        /// Disposes each outlet and sets it to null; outlets that were never connected are skipped.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (AddAddressButton != null)
            {
                AddAddressButton.Dispose();
                AddAddressButton = null;
            }

            if (AddressLabel != null)
            {
                AddressLabel.Dispose();
                AddressLabel = null;
            }

            if (AddressStackView != null)
            {
                AddressStackView.Dispose();
                AddressStackView = null;
            }

            if (AddressTitle != null)
            {
                AddressTitle.Dispose();
                AddressTitle = null;
            }

            if (BillingAddressLabel != null)
            {
                BillingAddressLabel.Dispose();
                BillingAddressLabel = null;
            }

            if (BillingAddressStackView != null)
            {
                BillingAddressStackView.Dispose();
                BillingAddressStackView = null;
            }

            if (CheckBoxButton != null)
            {
                CheckBoxButton.Dispose();
                CheckBoxButton = null;
            }

            if (CheckboxStackView != null)
            {
                CheckboxStackView.Dispose();
                CheckboxStackView = null;
            }

            if (DropDownButton != null)
            {
                DropDownButton.Dispose();
                DropDownButton = null;
            }

            if (MainView != null)
            {
                MainView.Dispose();
                MainView = null;
            }

            if (StLabel != null)
            {
                StLabel.Dispose();
                StLabel = null;
            }

            if (UpdateAddressButton != null)
            {
                UpdateAddressButton.Dispose();
                UpdateAddressButton = null;
            }
        }
    }
}
