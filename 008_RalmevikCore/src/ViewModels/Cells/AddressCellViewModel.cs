/*
 * Wraps one CustomerAddress as a row in an address list, copying its fields into properties once
 * in the constructor. The owner supplies two callbacks. One decides whether this address is the
 * selected one, which picks the checked or unchecked radio image. The other runs when
 * EditAddressCommand fires and receives the wrapped address. Only Preferred and the two
 * selection-image properties raise change notifications; the other display properties are plain
 * auto-properties.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class AddressCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// The original DTO is kept so it can be handed back unchanged to the edit callback.
        /// </summary>
        public readonly CustomerAddress Address;
        private bool _preferred;
        private string _selectedAddressImage;
        private bool _isSelectedAddresImageVisible;

        private IMvxAsyncCommand _editAddressCommand;
        private Func<CustomerAddress, Task> _editPaymentMethodAsync;

        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string CityStateZip { get; set; }
        public string FullName { get; set; }
        public string PrimaryText => Strings.Primary_Address;

        public bool Preferred
        {
            get => _preferred;
            set => SetProperty(ref _preferred, value);
        }

        public string SelectedAddressImage
        {
            get => _selectedAddressImage;
            set => SetProperty(ref _selectedAddressImage, value);
        }

        public bool IsSelectedAddressImageVisible
        {
            get => _isSelectedAddresImageVisible;
            set => SetProperty(ref _isSelectedAddresImageVisible, value);
        }

        public IMvxAsyncCommand EditAddressCommand =>
            _editAddressCommand ?? (
            _editAddressCommand = new MvxAsyncCommand(OnEditAddress));

        public AddressCellViewModel(CustomerAddress address,
                                    Func<CustomerAddress, Task> editPaymentMethodAsync,
                                    Func<CustomerAddress, bool> selectedAddress,
                                    bool isSelectedImageVisible)
        {
            _editPaymentMethodAsync = editPaymentMethodAsync;
            Address = address;
            // Name holds the AddressId, not a person's name; FullName carries the name.
            Name = address.AddressId;
            FullName = address.FullName;
            Address1 = address.Address1;
            Address2 = address.Address2;
            CityStateZip = address.CityStateZipString;
            Preferred = address.Preferred;
            // The selection callback is evaluated only once, here. If the selection changes later,
            // the owner has to set SelectedAddressImage itself.
            SelectedAddressImage = selectedAddress(address) ? "ic_radio_button_checked" : "ic_radio_button_unchecked";
            IsSelectedAddressImageVisible = isSelectedImageVisible;
        }

        private Task OnEditAddress()
        {
            // Hands the wrapped address to the callback given in the constructor.
            return _editPaymentMethodAsync(Address);
        }
    }
}
