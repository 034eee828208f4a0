using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Application;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// A list of member deals offered in checkout; rows and bindings come from the base list
    /// controller.
    /// </summary>
    public class CheckoutMemberDealsListViewController : BaseListViewController<CheckoutMemberDealsListViewModel>
    {
        public CheckoutMemberDealsListViewController() : base()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }
    }
}
