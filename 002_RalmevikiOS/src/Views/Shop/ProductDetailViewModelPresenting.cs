using MvvmCross.ViewModels;
using UIKit;

// The Affirm cart SDK's namespace: its promotion page is the ValvoDor stand-in's here.
namespace AffirmCartSDK { }

namespace Ralmevik.iOS.Views.Shop
{
    /// <summary>
    /// How the product detail and search pages hand a page to show (the Affirm promotion) to their
    /// view model: it is presented over whatever screen is on top.
    /// </summary>
    public static class ProductDetailViewModelPresenting
    {
        public static void ShareText(this IMvxViewModel viewModel, UIViewController controller)
        {
            var presenter = UIApplication.SharedApplication?.KeyWindow?.RootViewController;
            while (presenter?.PresentedViewController != null)
                presenter = presenter.PresentedViewController;
            presenter?.PresentViewController(controller, true, null);
        }
    }
}
