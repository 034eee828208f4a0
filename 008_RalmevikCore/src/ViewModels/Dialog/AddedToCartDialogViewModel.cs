/*
 * Bottom sheet confirming an add to cart. It is built through the base parameterless constructor,
 * which resolves its services from the container, and its view-cart button just closes the sheet.
 */
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Dialog
{
    public class AddedToCartDialogViewModel : BaseBottomSheetDialogViewModel, IMvxViewModel<AddToCartModel>
    {
        private Product _product;
        private ProductItem _productItem;

        private IMvxAsyncCommand _viewCartButtonCommand;
        public IMvxAsyncCommand ViewCartButtonCommand => _viewCartButtonCommand ?? (_viewCartButtonCommand = new MvxAsyncCommand(async () =>
        {
            await CloseAsync(this, true);
        }));

        public void Prepare(AddToCartModel parameter)
        {
        }
    }
}
