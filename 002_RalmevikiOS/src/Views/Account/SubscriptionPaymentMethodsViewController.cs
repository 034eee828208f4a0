/*
 * Shows the payment methods for a subscription, taking all its behaviour from the base payment
 * methods controller without changes.
 */
using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.DTO.Responses;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Views.Base;
using MvvmCross;
using UIKit;

namespace Ralmevik.iOS.Views.Account
{
    public class SubscriptionPaymentMethodsViewController : BasePaymentMethodsViewController<SubscriptionPaymentMethodsViewModel>
    {
        public SubscriptionPaymentMethodsViewController()
        {

        }
    }
}
