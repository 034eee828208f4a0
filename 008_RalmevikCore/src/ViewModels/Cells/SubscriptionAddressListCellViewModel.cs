using System;
using System.Threading.Tasks;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// The address a subscription ships to: tapping it picks it, the edit action opens it for
    /// editing.
    /// </summary>
    public class SubscriptionAddressListCellViewModel : BaseCellViewModel
    {
        private IMvxAsyncCommand _editCommand;
        private IMvxAsyncCommand _selectCommand;

        public SubscriptionAddressListCellViewModel(CustomerAddress address)
        {
            Address = address;
        }

        public CustomerAddress Address { get; }

        /// <summary>Runs when the user edits the address.</summary>
        public Func<SubscriptionAddressListCellViewModel, Task> OnAddress { get; set; }

        /// <summary>Runs when the user picks the address.</summary>
        public Func<CustomerAddress, Task> OnPressed { get; set; }

        public IMvxAsyncCommand EditCommand => _editCommand ??= new MvxAsyncCommand(() => OnAddress?.Invoke(this) ?? Task.CompletedTask);

        public IMvxAsyncCommand SelectCommand => _selectCommand ??= new MvxAsyncCommand(() => OnPressed?.Invoke(Address) ?? Task.CompletedTask);
    }
}
