using System;
using UIKit;

namespace Ralmevik.iOS.View.Base
{
    /// <summary>
    /// Bar styling a screen sets before it appears (ProductSearchViewController,
    /// ProductListWithContentViewController, ProductDetailViewController).
    /// </summary>
    public partial class BaseViewController<TViewModel>
    {
        /// <summary>Whether the content stops above the tab bar; false lets it run under a translucent tab bar.</summary>
        protected bool RespectsTaskBarSafeArea
        {
            set
            {
                if (TabBarController?.TabBar != null)
                    TabBarController.TabBar.Translucent = !value;
            }
        }

        /// <summary>A translucent navigation bar lets the content show through under it.</summary>
        protected bool UseTranslucentNavigationBar
        {
            set
            {
                if (NavigationController?.NavigationBar != null)
                    NavigationController.NavigationBar.Translucent = value;
            }
        }

        /// <summary>The opacity of the navigation bar's background (0 is clear); its items stay shown.</summary>
        protected nfloat NavigationBarAlphaValue
        {
            set
            {
                var bar = NavigationController?.NavigationBar;
                if (bar != null)
                    bar.BackgroundColor = (bar.BackgroundColor ?? UIColor.White).ColorWithAlpha(value);
            }
        }
    }
}
