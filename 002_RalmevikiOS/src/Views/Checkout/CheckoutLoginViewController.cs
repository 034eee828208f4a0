/*
 * Shows the checkout sign-in step as a list screen driven by CheckoutLoginViewModel. The
 * constructor and the appear and disappear overrides only forward to BaseListViewController, so
 * rows, bindings and lifecycle work all come from the base class.
 */
using Ralmevik.Core;
using Ralmevik.Core.Constants;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Tools;
using Ralmevik.iOS.Tools.Constants;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.ViewModels;
using UIKit;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// Keeps the base presentation, since no presentation attribute is applied here, unlike the
    /// modal checkout screens.
    /// </summary>
    public class CheckoutLoginViewController : BaseListViewController<CheckoutLoginViewModel>
    {
        public CheckoutLoginViewController() : base() { }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
        }

        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);
        }
    }
}
