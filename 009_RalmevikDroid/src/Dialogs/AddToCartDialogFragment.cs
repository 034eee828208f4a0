/*
 * Shows the add-to-cart dialog for its view model using the dialog_add_to_cart layout.
 */
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.Droid.Base;

namespace Ralmevik.Droid.Dialogs
{
    public class AddToCartDialogFragment : MvxDialogFragmentBase<AddToCartDialogViewModel>
    {
        protected override int DialogResourceId => Resource.Layout.dialog_add_to_cart;
    }
}
