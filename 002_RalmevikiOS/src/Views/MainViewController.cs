/*
 * Root tab bar. On load it lets MvvmCross build the tabs with ShowTabs, then sets their titles and
 * icons in InitializeTabs. It swaps in profile icons for the third tab when the user is logged in,
 * and it listens for the app delegate's open-URL notification to refresh the warning banner. On
 * appearance it checks the view model's store pickup message. If one is set, ViewWillAppear builds
 * _containerMap, and ViewDidAppear shows the message and then the pending errors. ItemSelected
 * refuses to switch to a tab the view model reports as locked.
 */
using Humanizer;
using Ralmevik.Core.Constants;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Views.Base;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.Platforms.Ios.Views;
using System.Diagnostics;
using UIKit;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.Constants;

namespace Ralmevik.iOS.Views
{
    [Register("MainViewController")]
    [MvxChildPresentation(Animated=false)]
    public partial class MainViewController : MvxTabBarViewController<MainViewModel>
    {
        /// <summary>
        /// True once ViewWillAppear has built _containerMap. While it is false, each appearance
        /// checks StorePickupMessage again. InitializeTabs sets it back to false.
        /// </summary>
        private bool _isPresentedFirstTime;
        private IDisposable _gotDeepLinkUrlNotification;
        /// <summary>
        /// Tab index to controller type, for indices 0 to 7. It is built only when a store pickup
        /// message exists.
        /// </summary>
        private Dictionary<int, Type> _containerMap;

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Perform any additional setup after loading the view, typically from a nib.

            if (ViewModel == null)
            {
                // With no view model the method returns early. The tabs are never set up and the
                // deep link observer is never added.
                Debug.WriteLine($"{nameof(MainViewController)} - {nameof(MainViewModel)} is null");
                return;
            }

            // ShowTabs runs first so ViewControllers is filled before InitializeTabs indexes into
            // it.
            ShowTabs();
            InitializeTabs();

            // Keeps the observer token returned for the open-URL notification. Each such
            // notification calls ApplicationDidReceiveDeepLink.
            _gotDeepLinkUrlNotification = NSNotificationCenter.DefaultCenter.AddObserver(AppDelegate.NotificationOnOpenURL, ApplicationDidReceiveDeepLink);
        }

        public override void ViewWillAppear(bool animated)
        {
            // Once the map has been built, every later appearance only runs the base.
            if (_isPresentedFirstTime)
            {
                base.ViewWillAppear(animated);
                return;
            }
            var message = ViewModel.StorePickupMessage;
            if (message is not null)
            {
                _containerMap = new()
                {
                    { 0,  typeof(Views.Base.BaseMvxTabBarViewController) },
                    { 1,  typeof(HomeTabViewController) },
                    { 2,  typeof(Views.Base.BaseMvxTabBarViewController) },
                    { 3,  typeof(StoreLocatorTabViewController) },
                    { 4,  typeof(Views.Base.BaseMvxTabBarViewController) },
                    { 5,  typeof(UserTabViewController) },
                    { 6,  typeof(Views.Base.BaseMvxTabBarViewController) },
                    { 7,  typeof(MoreTabViewController) },
                };
            }

            // The flag is set only after the map exists, so a null message leaves the check
            // pending for the next appearance.
            if (_containerMap is not null)
            {
                _isPresentedFirstTime = true;
            }

            base.ViewWillAppear(animated);
        }

        /// <summary>
        /// async void: on every appearance with a pickup message set, it waits for the user to
        /// close the box and only then calls ShowPendingErrors.
        /// </summary>
        public override async void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);

            var message = ViewModel.StorePickupMessage;
            if (message is not null)
            {
                await this.ShowMessageBoxAndWaitForSelection(new MvvmCross.ViewModels.MvxMessageBoxRequest(null, message, ViewModel.Strings(StringKeys.INTERFACE_TEXT_OK)));
                ViewModel.ShowPendingErrors();
            }
        }

        public override void ViewWillDisappear(bool animated)
        {
          base.ViewWillDisappear(animated);
        }

        private void ApplicationDidReceiveDeepLink(NSNotification obj)
        {
            // Any URL the app is opened with may change what the warning banner shows, so the view
            // model recomputes it.
            ViewModel.UpdateWarningBanner();
        }

        /// <summary>
        /// Casts the tab's controller to UINavigationController, which throws if that tab holds
        /// anything else. It then applies both adjustments to the controller on top of that stack.
        /// </summary>
        private void PrepareNavigationController(int tabIndex, MvxViewModelRequest request)
        {
            var navController = (UINavigationController)ViewControllers[tabIndex];
            var topController = navController.TopViewController;
            topController.PerformHacksThatShouldBeFixedSomeDayButWillNeverBeFixed();
            topController.RefreshNavigationBarColor();
        }

        public override void ItemSelected(UITabBar tabbar, UITabBarItem item)
        {
            var tabName = item.Title;

            // For a locked tab the base is not called. The tab bar's selection is set back to the
            // controller at SelectedIndex.
            if (ViewModel.IsAppLocked(tabName))
            {
                SelectedViewController = ViewControllers[SelectedIndex];
            }
            else
            {
                base.ItemSelected(tabbar, item);
            }
        }

        private void InitializeTabs()
        {
            // Default title and icon pairs for the first three tabs, in tab order: home,
            // locations, more.
            var tabs = new[]{
                new MvxTabPresentationAttribute{
                    TabName = LocalizedTextHelper.HomeHome,
                    TabIconName = "ic_home_off",
                    TabSelectedIconName = "ic_home_on"
                },
                new MvxTabPresentationAttribute{
                    TabName = LocalizedTextHelper.HomeLocations,
                    TabIconName = "ic_locations_off",
                    TabSelectedIconName = "ic_locations_on"
                },
                new MvxTabPresentationAttribute{
                    TabName = LocalizedTextHelper.HomeMore,
                    TabIconName = "ic_more_primary",
                    TabSelectedIconName = "ic_more_primary"
                }
            };
            
            // more refers to the same attribute object as tabs[2], so the logged-in edits below,
            // and the icon changes SetTitleAndTabBarItem makes, also reach it.
            var more = tabs[2];

            // A logged-in user keeps the More title but gets the profile icon names.
            // SetTitleAndTabBarItem treats those names specially.
            if (ViewModel is not null && ViewModel.IsUserLoggedIn)
            {                
                tabs[2].TabName = LocalizedTextHelper.HomeMore;
                tabs[2].TabIconName = "ic_profile_off";
                tabs[2].TabSelectedIconName = "ic_profile_on";
            }

            _isPresentedFirstTime = false;

            // Applies the three attributes to the first three controllers. ViewControllers must
            // therefore hold at least three entries.
            for (int index = 0; index < tabs.Length; index++)
            {
                var vc = ViewControllers[index];
                SetTitleAndTabBarItem(vc, tabs[index]);
            }

            // Indices 3, 5 and 7 exist only in a tab bar of 8 tabs (another layout); this app's
            // bar has the five ShowTabs adds.
            if (ViewControllers.Length > 7)
            {
                SetTitleAndTabBarItem(ViewControllers[3], more);
                SetTitleAndTabBarItem(ViewControllers[5], more);
                SetTitleAndTabBarItem(ViewControllers[7], more);
            }
        }

        /// <summary>
        /// Profile icon names are set to null before the base runs, so the base receives no icon
        /// names for that tab. The profile images are then loaded by fixed names. Because the
        /// attribute object is changed in place, a later call with the same object finds
        /// TabIconName already null and takes the profile branch again.
        /// </summary>
        protected override void SetTitleAndTabBarItem(UIViewController viewController, MvxTabPresentationAttribute attribute)
        {
            if (attribute.TabIconName == "ic_profile_off")
            {
                attribute.TabIconName = null;
            }

            if (attribute.TabSelectedIconName == "ic_profile_on")
            {
                attribute.TabSelectedIconName = null;
            }

            base.SetTitleAndTabBarItem(viewController, attribute);

            if (attribute.TabIconName == null)
            {
                // Images are scaled to 24 by 24 points. A missing bundle image leaves the item
                // image null. The insets of 2 on top and -2 at the bottom move the icon down 2
                // points without resizing it.
                viewController.TabBarItem.Image = UIImage.FromBundle("ic_profile_off")?.ScaleTo(new CoreGraphics.CGSize(24, 24));
                viewController.TabBarItem.SelectedImage = UIImage.FromBundle("ic_profile_on")?.ScaleTo(new CoreGraphics.CGSize(24, 24));
                viewController.TabBarItem.ImageInsets = new UIEdgeInsets(2, 0, -2, 0);
            }
            else
            {
                // Other tabs load their own named icons with the same size and offset.
                viewController.TabBarItem.Image = UIImage.FromBundle(attribute.TabIconName)?.ScaleTo(new CoreGraphics.CGSize(24, 24));
                viewController.TabBarItem.SelectedImage = UIImage.FromBundle(attribute.TabSelectedIconName)?.ScaleTo(new CoreGraphics.CGSize(24, 24));
                viewController.TabBarItem.ImageInsets = new UIEdgeInsets(2, 0, -2, 0);
            }
        }

        private void ReleaseDesignerOutlets()
        {

        }
    }
}
