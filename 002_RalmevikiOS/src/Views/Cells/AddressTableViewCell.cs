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
    /// AddressListingViewModel.
    /// </summary>
    [Register("AddressTableViewCell")]
    public class AddressTableViewCell : BaseTableViewCell
    {
        static AddressTableViewCell() {}

        protected override void ApplyBindings()
        {
            // As in the pickup cell, base.ApplyBindings runs after this set is applied.
            var set = CreateBindingSet<AddressTableViewCell, AddressListingViewModel>();
            // The inverse converter shows the primary label when PrimeAddressLabelHidden is true.
            set.Bind(PrimaryAddressLabel).For(v => v.Hidden).To(vm => vm.PrimeAddressLabelHidden).WithConversion(InverseBoolWithConvertion.Instance);
            set.Bind(RadioButtonStackView).For(v => v.BackgroundColor).To(vm => vm.BackGroundColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Bind(AddressIdStackView).For(v => v.BackgroundColor).To(vm => vm.BackGroundColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Bind(SelectedAddressImage).For(v => v.Image).To(vm => vm.ImageString).WithConversion(StringToUIImageValueConverter.Instance);
            // FullName gets no color binding here, so it keeps its layout-file color, while the
            // address lines follow HeaderTextColor.
            set.Bind(FullName).For(v => v.Text).To(vm => vm.FullName);
            set.Bind(CityStateZipLabel).For(v => v.Text).To(vm => vm.CityStateZip);
            set.Bind(CityStateZipLabel).For(v => v.TextColor).To(vm => vm.HeaderTextColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Bind(Address2Label).For(v => v.TextColor).To(vm => vm.HeaderTextColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Bind(Address2Label).For(v => v.Text).To(vm => vm.Address2);
            set.Bind(Address1Label).For(v => v.Text).To(vm => vm.Address1);
            set.Bind(Address1Label).For(v => v.TextColor).To(vm => vm.HeaderTextColor).WithConversion(StringToUIColorValueConverter.Instance);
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
