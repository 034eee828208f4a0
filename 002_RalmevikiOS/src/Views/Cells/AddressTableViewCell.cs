/*
 * ApplyBindings fills the address lines and names from AddressCellViewModel and ties the edit
 * button to EditAddressCommand. It shows or hides the primary badge and the radio-button stack
 * from two bool flags through InvertedBoolConverter. The selection image comes from an image name
 * string. The set is applied before the base step runs.
 */
using Foundation;
using Ralmevik.DTO.Constants;
using Ralmevik.DTO.MetaResponses;
using Ralmevik.iOS.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModel.Address;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Saved address row with name, address lines, a selection image and a primary badge, bound to
    /// AddressCellViewModel.
    /// </summary>
    [Register("AddressTableViewCell")]
    public class AddressTableViewCell : BaseTableViewCell
    {
        static AddressTableViewCell() {}

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<AddressTableViewCell, Ralmevik.Core.ViewModels.Cells.AddressCellViewModel>();
            // The inverse converter shows the primary label when the address is the preferred one.
            set.Bind(PrimaryAddressLabel).For(v => v.Hidden).To(vm => vm.Preferred).WithConversion(new Ralmevik.iOS.Views.Cells.InvertedBoolConverter());
            set.Bind(PrimaryAddressLabel).For(v => v.Text).To(vm => vm.PrimaryText);
            // The radio column uses the same inversion: IsSelectedAddressImageVisible true gives
            // Hidden false, so the stack shows; false hides it.
            set.Bind(RadioButtonStackView).For(v => v.Hidden).To(vm => vm.IsSelectedAddressImageVisible).WithConversion(new Ralmevik.iOS.Views.Cells.InvertedBoolConverter());
            set.Bind(NameLabel).For(v => v.Text).To(vm => vm.Name);
            // SelectedAddressImage is an image name string that StringToUIImageValueConverter
            // turns into a UIImage.
            set.Bind(SelectedAddressImage).For(v => v.Image).To(vm => vm.SelectedAddressImage).WithConversion(StringToUIImageValueConverter.Instance);
            // Without For, the binding targets the button's tap, which runs EditAddressCommand for
            // this row's address.
            set.Bind(EditButton).To(vm => vm.EditAddressCommand);
            // NameLabel and FullName are bound to separate properties, Name and FullName, so each
            // can show different text.
            set.Bind(FullName).For(v => v.Text).To(vm => vm.FullName);
            set.Bind(CityStateZipLabel).For(v => v.Text).To(vm => vm.CityStateZip);
            // Each address label shows one view model string as plain text: Address1, Address2 and
            // CityStateZip.
            set.Bind(Address2Label).For(v => v.Text).To(vm => vm.Address2);
            set.Bind(Address1Label).For(v => v.Text).To(vm => vm.Address1);
            set.Apply();
            base.ApplyBindings();
        }

        [Outlet]
        UILabel Address1Label { get; set; }

        [Outlet]
        UILabel Address2Label { get; set; }

        [Outlet]
        UIStackView AddressIdStackView { get; set; }

        [Outlet]
        UILabel CityStateZipLabel { get; set; }

        [Outlet]
        UIButton EditButton { get; set; }

        [Outlet]
        UILabel FullName { get; set; }

        [Outlet]
        UILabel NameLabel { get; set; }

        [Outlet]
        UILabel PrimaryAddressLabel { get; set; }

        [Outlet]
        UIStackView RadioButtonStackView { get; set; }

        [Outlet]
        UIImageView SelectedAddressImage { get; set; }

        /// <summary>
        /// Disposes every outlet that is still set and clears it, so a second call has nothing left
        /// to release.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (Address1Label != null)
            {
                Address1Label.Dispose();
                Address1Label = null;
            }

            if (Address2Label != null)
            {
                Address2Label.Dispose();
                Address2Label = null;
            }

            if (AddressIdStackView != null)
            {
                AddressIdStackView.Dispose();
                AddressIdStackView = null;
            }

            if (CityStateZipLabel != null)
            {
                CityStateZipLabel.Dispose();
                CityStateZipLabel = null;
            }

            if (EditButton != null)
            {
                EditButton.Dispose();
                EditButton = null;
            }

            if (FullName != null)
            {
                FullName.Dispose();
                FullName = null;
            }

            if (NameLabel != null)
            {
                NameLabel.Dispose();
                NameLabel = null;
            }

            if (PrimaryAddressLabel != null)
            {
                PrimaryAddressLabel.Dispose();
                PrimaryAddressLabel = null;
            }

            if (RadioButtonStackView != null)
            {
                RadioButtonStackView.Dispose();
                RadioButtonStackView = null;
            }

            if (SelectedAddressImage != null)
            {
                SelectedAddressImage.Dispose();
                SelectedAddressImage = null;
            }
        }
    }
}
