/*
 * Lists subscription addresses with the base address list controller's behaviour and adds nothing
 * of its own.
 */
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.Views.Base;

namespace Ralmevik.iOS.Views.Account
{
    public class SubscriptionAddressListViewController : BaseAddressListViewController<SubscriptionAddressListViewModel>
    {
        public SubscriptionAddressListViewController()
        {

        }
    }
}
