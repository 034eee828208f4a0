using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Views.Base;


namespace Ralmevik.iOS.Views.Checkout
{
    public class CheckoutPaymentMethodsViewController : BasePaymentMethodsViewController<CheckoutPaymentMethodsViewModel>
    {
    }
}
