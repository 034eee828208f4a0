/*
 * Confirmation dialog for removing a cart product. RemoveCommand runs the removal callback for
 * ProductItem and then closes the dialog, while the close commands only dismiss it.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Dialog
{
    public class DeleteItemDialogViewModel : BaseDialogViewModel
    {
        private CartProductCellViewModel _product;
        private readonly IAnalyticsService _analyticsService;
        private Product Product;
        /// <summary>
        /// ProductName reads this field and yields null while it is unset.
        /// </summary>
        private ProductItem ProductItem;
        
        private IMvxAsyncCommand _removeCommand;
        public IMvxAsyncCommand RemoveCommand => _removeCommand ?? (_removeCommand = new MvxAsyncCommand(async () =>
        {
            // The close waits for the removal to finish. If the callback throws, CloseAsync is
            // never reached and the dialog stays open.
            await _removeItemCallback(ProductItem);
            await CloseAsync(this);
        }));

        private IMvxAsyncCommand _onClosedCommand;
        /// <summary>
        /// CloseCommand returns this same command instance.
        /// </summary>
        public IMvxAsyncCommand OnClosedCommand => _onClosedCommand ??
            (_onClosedCommand = new MvxAsyncCommand(async () => await CloseAsync(this)));


        private readonly Func<ProductItem, Task> _removeItemCallback;

        /// <summary>The name of the product the dialog asks about.</summary>
        public string ProductName => ProductItem?.ProductName;

        /// <summary>Keeps the product: the dialog closes.</summary>
        public IMvxAsyncCommand CloseCommand => OnClosedCommand;
    }
}
