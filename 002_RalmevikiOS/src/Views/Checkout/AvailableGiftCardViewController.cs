/*
 * Shows a modal list screen, wrapped in its own navigation controller, whose data comes from
 * AddNewGiftCardViewModel. The constructor and all three lifecycle overrides only call the base
 * list controller, so loading, binding and appearance behaviour all come from
 * BaseListViewController.
 */
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;

namespace Ralmevik.iOS.Views.Checkout
{
    [MvxModalPresentation(WrapInNavigationController = true)]
    public class AvailableGiftCardViewController : BaseListViewController<AddNewGiftCardViewModel>
    {
        public AvailableGiftCardViewController() : base() { }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
        }
        
        public override void LoadView()
        {
            base.LoadView();
        }
    }
}
