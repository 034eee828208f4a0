using MvvmCross.Platforms.Ios.Views;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels;
using UIKit;

namespace Ralmevik.iOS.Constants
{
    /// <summary>The tab titles the main tab bar gives its first tabs.</summary>
    public static class LocalizedTextHelper
    {
        public static string HomeHome => Strings.ResourceManager.GetString("Home") ?? "Home";
        public static string HomeLocations => Strings.ResourceManager.GetString("Locations") ?? "Locations";
        public static string HomeMore => Strings.ResourceManager.GetString("More") ?? "More";
    }

    /// <summary>Keys of the app's string table.</summary>
    public static class StringKeys
    {
        public const string INTERFACE_TEXT_OK = "OK";
    }

    public static class ViewModelStrings
    {
        /// <summary>The text of the string table under the key (the key itself when it has none).</summary>
        public static string Strings(this BaseViewModel viewModel, string key)
            => Ralmevik.Core.Tools.Strings.ResourceManager.GetString(key) ?? key;
    }

    /// <summary>
    /// The main view model's members MainViewController reads that Core's MainViewModel does not
    /// hold: Core keeps no pending store-pickup message, queued errors or locked tabs, so there
    /// is none to show, and the deep-link banner is the home tab's.
    /// </summary>
    public static class MainViewModelExtensions
    {
        extension(MainViewModel viewModel)
        {
            public string StorePickupMessage => null;

            public void ShowPendingErrors()
            {
            }

            public void UpdateWarningBanner()
            {
            }

            public bool IsAppLocked(string tabName) => false;
        }

        extension(ToggleAnimation animation)
        {
            /// <summary>Core's banner request carries no delay: the banner moves at once.</summary>
            public int Delay => 0;
        }
    }
}

namespace Ralmevik.iOS.Views.Base
{
    /// <summary>The tab container type the main tab bar's container map names.</summary>
    public class BaseMvxTabBarViewController : MvxTabBarViewController
    {
    }
}

namespace Ralmevik.iOS.Views
{
    public partial class MainViewController
    {
        /// <summary>
        /// Shows the tabs' view models (nothing else does: Core's MainViewModel starts none), in
        /// the order the first tabs are titled in (home, locations, account), then shop and pool.
        /// Each is shown by the presenter as a tab of this tab bar controller.
        /// </summary>
        private void ShowTabs()
        {
            var navigation = MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.Navigation.IMvxNavigationService>();
            navigation.Navigate<Ralmevik.Core.ViewModels.Home.HomeTabViewModel>();
            navigation.Navigate<Ralmevik.Core.ViewModels.StoreLocator.StoreLocatorTabViewModel>();
            navigation.Navigate<Ralmevik.Core.ViewModels.Account.PerksTabViewModel>();
            navigation.Navigate<Ralmevik.Core.ViewModels.Shop.ShopTabViewModel>();
            navigation.Navigate<Ralmevik.Core.ViewModels.MyPool.MyPoolTabViewModel>();
        }

        /// <summary>
        /// A tab's view model shown again (the home Best Seller card opens the shop tab) selects
        /// the tab that shows it, with the new view (whose view model carries any parameter, such as
        /// a deep link's) as its only screen, rather than adding a second one.
        /// </summary>
        public override void ShowTabView(UIViewController viewController, MvvmCross.Platforms.Ios.Presenters.Attributes.MvxTabPresentationAttribute attribute)
        {
            var type = (viewController as IMvxIosView)?.ViewModel?.GetType();
            var existing = type == null ? null : System.Linq.Enumerable.FirstOrDefault(ViewControllers ?? new UIViewController[0],
                tab => (System.Linq.Enumerable.FirstOrDefault((tab as UINavigationController)?.ViewControllers ?? new[] { tab }) as IMvxIosView)?.ViewModel?.GetType() == type);
            if (existing == null)
            {
                base.ShowTabView(viewController, attribute);
                return;
            }
            (existing as UINavigationController)?.SetViewControllers(new[] { viewController }, false);
            SelectedViewController = existing;
        }
    }

    /// <summary>The user tab the main tab bar's container map names.</summary>
    public class UserTabViewController : UIViewController
    {
    }

    /// <summary>The "more" tab the main tab bar's container map names.</summary>
    public class MoreTabViewController : UIViewController
    {
    }

    /// <summary>Texts the shop tab shows before its view model's arrive.</summary>
    internal static class Resources
    {
        public static string OnlineShop => "Online Shop";
    }
}

namespace Ralmevik.iOS.Tools.Helpers
{
    public static class DeviceRotationObserver
    {
        /// <summary>Shows the navigation bar again (a landscape screen may have hidden it).</summary>
        public static void RefreshNavigationBarVisibility(UIViewController controller)
            => controller.NavigationController?.SetNavigationBarHidden(false, false);
    }
}

namespace Ralmevik.iOS.Constants
{
    /// <summary>Character constants the onboarding screen imports (it takes none of them).</summary>
    public static class Character
    {
    }
}
