/*
 * Checkout's add-or-edit address screen, taking all of its form behaviour from the shared base
 * with checkout's view model and address parameter.
 */
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
namespace Ralmevik.iOS.Views.Checkout
{
    public class CheckoutAddOrEditAddressViewController : BaseAddOrEditAddressViewController<CheckoutAddOrEditAddressViewModel, CheckoutAddressParameter>    
    {        
    }
}
