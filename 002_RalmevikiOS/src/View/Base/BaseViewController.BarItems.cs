using System;
using MvvmCross.ViewModels;

namespace Ralmevik.iOS.View.Base
{
    public partial class BaseViewController<TViewModel>
    {
        /// <summary>The height the tab bar covers at the bottom of the screen (0 outside a tab bar).</summary>
        protected nfloat BaseNavbarBottomSpace() => TabBarController?.TabBar?.Frame.Height ?? 0;

        /// <summary>Puts a bar button with the image on that side of the navigation bar; a tap runs the action.</summary>
        protected void AddNavigationBarItem(UIKit.UIImage image, ApplicationNavigationBarSide side, Action action)
        {
            var item = new UIKit.UIBarButtonItem(image, UIKit.UIBarButtonItemStyle.Plain, (s, e) => action?.Invoke());
            if (side == ApplicationNavigationBarSide.Left)
                NavigationItem.LeftBarButtonItem = item;
            else
                NavigationItem.RightBarButtonItem = item;
        }

        /// <summary>The hand-made back button: closes this screen's view model.</summary>
        protected void OnBackButtonClicked()
            => MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.Navigation.IMvxNavigationService>().Close((IMvxViewModel)ViewModel);
    }

    /// <summary>The side of the navigation bar a bar button goes on.</summary>
    public enum ApplicationNavigationBarSide
    {
        Left,
        Right,
    }
}
