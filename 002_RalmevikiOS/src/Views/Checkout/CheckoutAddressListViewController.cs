/*
 * Checkout's address list, built entirely from the shared address-list base with checkout's view
 * model.
 */
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Views.Base;
namespace Ralmevik.iOS.Views.Checkout
{
    public class CheckoutAddressListViewController : BaseAddressListViewController<CheckoutAddressListViewModel>
    {
    }
}
