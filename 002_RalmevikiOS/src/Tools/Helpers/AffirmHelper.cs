using Foundation;
using MvvmCross;
using Ralmevik.Core.Models;
using UIKit;
using ValvoDor;

namespace Ralmevik.iOS.Helpers
{
    /// <summary>
    /// The app's one Affirm helper over the Affirm SDK (part 005): it holds what the Affirm
    /// promotion under the order summary shows (width, text, eligibility image, enabled), and opens
    /// the SDK's checkout page for a checkout URL over the screen on top, whose controller hears how
    /// the checkout ends when it is an Affirm checkout delegate.
    /// </summary>
    public class AffirmHelper : IAffirmHelperService
    {
        public static AffirmHelper Instance { get; } = new AffirmHelper();

        // Core's order summary reaches the helper as its Affirm helper service.
        static AffirmHelper() => Mvx.IoCProvider?.RegisterSingleton<IAffirmHelperService>(Instance);

        public int CustomWidth { get; set; }

        public string BottomText { get; set; }

        public string EligibilityImageName { get; set; }

        public bool IsEnabled { get; set; }

        public void SetIsEnabled(bool isEnabled) => IsEnabled = isEnabled;

        public void LoadCheckoutPage(string checkoutUrl)
        {
            if (!IsEnabled || string.IsNullOrEmpty(checkoutUrl))
                return;

            var presenter = TopViewController(UIApplication.SharedApplication?.KeyWindow?.RootViewController);
            var checkout = new AffirmCheckoutViewController(checkoutUrl);
            if (presenter is IAffirmCheckoutDelegate checkoutDelegate)
                checkout.Delegate = checkoutDelegate;
            presenter?.PresentViewController(new UINavigationController(checkout), true, null);
        }

        private static UIViewController TopViewController(UIViewController controller)
        {
            while (controller != null)
            {
                if (controller.PresentedViewController != null)
                    controller = controller.PresentedViewController;
                else if (controller is UINavigationController navigation && navigation.TopViewController != null)
                    controller = navigation.TopViewController;
                else if (controller is UITabBarController tabs && tabs.SelectedViewController != null)
                    controller = tabs.SelectedViewController;
                else
                    return controller;
            }
            return null;
        }
    }

    /// <summary>
    /// Binding target names of the Affirm helper, and the Affirm SDK's reason code as text.
    /// </summary>
    public static class AffirmHelperExtensions
    {
        public static string SetIsEnabled(this AffirmHelper helper) => nameof(AffirmHelper.IsEnabled);

        public static string BindEligibilityImageName(this AffirmHelper helper) => nameof(AffirmHelper.EligibilityImageName);

        public static NSString ToNSString(this AffirmReasonCode reasonCode) => new NSString(reasonCode?.ToString() ?? string.Empty);
    }
}
