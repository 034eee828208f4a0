/*
 * Shows one checkout address, billing or shipping, with a button that hands editing back to the
 * owner. A null address gives a cell whose button reads Add and whose address block is hidden;
 * otherwise the name, street and city line are filled and the button reads Edit. The edit command
 * passes AddressType to the callback, so one callback can serve both address cells.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class OrderSummaryAddressCellViewModel : BaseCellViewModel
    {
        private string _addressTypeTitle;
        private string _addressName;
        private string _address;
        private string _cityStateZip;
        private int _roundBottom;
        private string _buttonTitle;

        /// <summary>
        /// Built on first read of EditAdressCommand and reused after that.
        /// </summary>
        private IMvxAsyncCommand _editAdressCommand;
        private readonly Func<CheckoutStep, Task> _editAddressFunction;

        private bool _showAddress;

        /// <summary>
        /// The setter is public: changing the value later changes the step sent to the edit
        /// callback but not AddressTypeTitle, which is set once.
        /// </summary>
        public CheckoutStep AddressType { get; set; }

        public string AddressTypeTitle
        {
            get => _addressTypeTitle;
            set => SetProperty(ref _addressTypeTitle, value);
        }

        public string AddressName
        {
            get => _addressName;
            set => SetProperty(ref _addressName, value);
        }

        public string Address
        {
            get => _address;
            set => SetProperty(ref _address, value);
        }

        public string CityStateZip
        {
            get => _cityStateZip;
            set => SetProperty(ref _cityStateZip, value);
        }

        public int RoundBottom
        {
            get => _roundBottom;
            set => SetProperty(ref _roundBottom, value);
        }

        private bool _showSeperator = true;

        public bool ShowSeperator
        {
            get => _showSeperator;
            set => SetProperty(ref _showSeperator, value);
        }

        public string ButtonTitle
        {
            get => _buttonTitle;
            set => SetProperty(ref _buttonTitle, value);
        }

        public IMvxAsyncCommand EditAdressCommand => _editAdressCommand ?? (_editAdressCommand =
            new MvxAsyncCommand(OnEditButtonClickedAsync));


        public bool ShowAddress
        {
            get => _showAddress;
            set => SetProperty(ref _showAddress, value);
        }

        public OrderSummaryAddressCellViewModel(OrderAddress address, CheckoutStep addressType,
            Func<CheckoutStep, Task> editAddressFunction)
        {
            var title = address == null ? Strings.Add : Strings.Edit;
            ButtonTitle = title;
            ShowAddress = address != null;
            _editAddressFunction = editAddressFunction;
            AddressType = addressType;
            // Any step other than BillingAddress gets the shipping title.
            AddressTypeTitle = AddressType == CheckoutStep.BillingAddress
                ? Strings.BillingAddress
                : Strings.ShippingAddress;
            // With no address, the name, street and city strings stay null.
            if (address == null) return;
            // A blank FullName falls back to first and last name joined by a space: F and L give
            // "F L", and two nulls give a single space.
            AddressName = string.IsNullOrEmpty(address.FullName)
                ? address.FirstName + " " + address.LastName
                : address.FullName;
            Address = address.FullAddress;
            CityStateZip = address.CityStateZipString;
        }

        private Task OnEditButtonClickedAsync()
        {
            return _editAddressFunction?.Invoke(AddressType);
        }

        /// <summary>
        /// Sets a bottom radius of 10 and hides the separator.
        /// </summary>
        public void SetHasRoundBottom()
        {
            RoundBottom = 10;
            ShowSeperator = false;
        }
    }
}
