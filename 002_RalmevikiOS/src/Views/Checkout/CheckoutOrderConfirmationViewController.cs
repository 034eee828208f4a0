/*
 * Shows the order confirmation as a modal screen inside its own navigation controller, driven by
 * CheckoutOrderConfirmationViewModel. After the base setup, ViewDidLoad swaps the system back
 * button for an arrow image button. That button's tap handler runs the view model's BackCommand,
 * so leaving this screen goes through the view model rather than a plain navigation pop.
 */
using Ralmevik.Core.Constants;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Tools.Constants;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using System;
using UIKit;

namespace Ralmevik.iOS.Views.Checkout
{
    [MvxModalPresentation(WrapInNavigationController = true)]
    public class CheckoutOrderConfirmationViewController : BaseListViewController<CheckoutOrderConfirmationViewModel>
    {
        /// <summary>
        /// Held in a field so the bar item, and the handler it is wired to, stay referenced for as
        /// long as the controller lives.
        /// </summary>
        UIBarButtonItem _backButton;

        public CheckoutOrderConfirmationViewController() : base() { }

        #region Init & LifeCycle
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Hides the default back button without animation so only the custom left item below
            // is shown.
            NavigationItem.SetHidesBackButton(true, false);
            // Creates the bar item from the "arrow-left-black" bundle image. If that image is
            // missing, FromBundle returns null and the item has no icon.
            _backButton = new UIBarButtonItem(UIImage.FromBundle("arrow-left-black"), UIBarButtonItemStyle.Plain, OnPopBack);
            NavigationItem.LeftBarButtonItem = _backButton;
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
        }
        #endregion

        #region Methods
        private void OnPopBack(object sender, EventArgs e)
        {
            // Passes null as the command parameter; the view model decides where back leads.
            ViewModel.BackCommand.Execute(null);
        }
        #endregion
    }
}
