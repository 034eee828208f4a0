using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Tools.Validation;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Checkout
{    
    /// <summary>
    /// Reuses the shared add-payment form with the checkout view model (an account view model
    /// underneath), so checkout and account screens behave the same.
    /// </summary>
    public class CheckoutAddPaymentMethodViewController : BaseAddPaymentMethodViewController<Ralmevik.Core.ViewModels.Checkout.CheckoutAddPaymentMethodViewModel>
    {        
    }
}
