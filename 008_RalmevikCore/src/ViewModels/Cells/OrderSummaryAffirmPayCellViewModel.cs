/*
 * Backs the order-summary cell that offers Affirm as payment. The constructor stores the command
 * the cell's button runs, and the caption is read from a shared string resource on each access.
 */
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class OrderSummaryAffirmPayCellViewModel : BaseCellViewModel
    {
        private IMvxAsyncCommand _changeButtonCommand;

        /// <summary>
        /// SetProperty notifies the bound button when the command is replaced later.
        /// </summary>
        public IMvxAsyncCommand ChangeButtonCommand
        {
            get => _changeButtonCommand;
            set => SetProperty(ref _changeButtonCommand, value);
        }

        /// <summary>The button's caption.</summary>
        public string AddAffrimTextLabel => Tools.Strings.SelectAffirmAsPaymentMethod;

        public OrderSummaryAffirmPayCellViewModel(IMvxAsyncCommand changeButtonCommand)
        {          
            ChangeButtonCommand = changeButtonCommand;
        }        
       
    }    
}
