/*
 * An address row for a subscription. It remembers which AddressType it shows and hands that type
 * to an edit callback when EditCommand runs; the address itself goes to the base.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class SubscriptionAddressCellViewModel : Ralmevik.Core.ViewModels.StoreLocator.BaseAddressCellViewModel
    {
        AddressType _addressType;

        readonly Func<AddressType, Task> _editAddressCallback;

        string _addressTypeTitle;

        string _addressName;

        IMvxAsyncCommand _editCommand;

        public string ButtonTitle { get; }
        /// <summary>
        /// AddressTypeTitle and AddressName are not set here and stay null until a caller assigns
        /// them.
        /// </summary>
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

        /// <summary>
        /// Built on first read and reused afterwards. With no callback the command returns
        /// Task.CompletedTask and does nothing.
        /// </summary>
        public IMvxAsyncCommand EditCommand => _editCommand ??= new MvxAsyncCommand(() => _editAddressCallback?.Invoke(_addressType) ?? Task.CompletedTask);

        public SubscriptionAddressCellViewModel(AddressType addressType, SorAddress address, Func<AddressType, Task> editAddressCallback)
            : base(address)
        {
            _addressType = addressType;
            _editAddressCallback = editAddressCallback;
        }
    }
}
