using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Apple Pay summary cell; the change action is supplied by the owner.
    /// </summary>
    public class OrderSummaryApplePayCellViewModel : BaseCellViewModel
    {
        public IMvxAsyncCommand ChangeButtonCommand { get; set; }

        public OrderSummaryApplePayCellViewModel(IMvxAsyncCommand changeButtonCommand)
        {
            ChangeButtonCommand = changeButtonCommand;
        }
    }
}
