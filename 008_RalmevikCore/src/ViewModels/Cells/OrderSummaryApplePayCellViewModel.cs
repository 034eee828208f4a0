/*
 * Carries the change button's command, supplied by the owner, and reads the caption from the
 * localized Apple Pay string on each access.
 */
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class OrderSummaryApplePayCellViewModel : BaseCellViewModel
    {
        public IMvxAsyncCommand ChangeButtonCommand { get; set; }

        /// <summary>The button's caption.</summary>
        public string AddApplePayTextLabel => Tools.Strings.ApplePay;

        public OrderSummaryApplePayCellViewModel(IMvxAsyncCommand changeButtonCommand)
        {
            ChangeButtonCommand = changeButtonCommand;
        }
    }
}
