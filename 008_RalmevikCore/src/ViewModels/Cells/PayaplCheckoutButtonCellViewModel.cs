/*
 * Holds the command that a PayPal checkout button cell runs. The caller supplies it, and
 * SetProperty notifies the view if it is replaced.
 */
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PayaplCheckoutButtonCellViewModel: BaseCellViewModel
    {
        private IMvxAsyncCommand _paypalCheckoutCommand;

        public IMvxAsyncCommand PaypalCheckoutCommand
        {
            get => _paypalCheckoutCommand;
            set => SetProperty(ref _paypalCheckoutCommand, value);
        }

        public PayaplCheckoutButtonCellViewModel(IMvxAsyncCommand checkoutCommand)
        {
            PaypalCheckoutCommand = checkoutCommand;
        }
    }
}
