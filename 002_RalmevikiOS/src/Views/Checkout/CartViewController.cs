/*
 * Shows the cart as a modal screen wrapped in a navigation controller. The list controller base
 * drives the designer-connected CartTableView through the TableView override. ApplyBindings ties
 * the subtotal labels, the checkout button's command and title, and the anchor view's visibility
 * to CartViewModel. Every time the screen is about to appear, the table reloads. The scroll
 * callback decides whether a tap on the status bar may scroll the table to the top, depending on
 * whether the anchor view is on screen.
 */
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Application;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.iOS.Tools.Helpers;
using UIKit;
using CoreGraphics;
using Foundation;
using Ralmevik.iOS.Tools;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.Tools.Extensions;

namespace Ralmevik.iOS.Views.Checkout
{
    [MvxModalPresentation (WrapInNavigationController = true)]
    [Register("CartViewController")]
    public partial class CartViewController : BaseListViewController<CartViewModel>
    {
        /// <summary>
        /// Backing store written by the ABHViewVisible setter, so the last requested visibility is
        /// kept alongside the stack view's alpha.
        /// </summary>
        private bool _ABHViewVisible;

        #region SetupUI

        [Outlet]        
        UIStackView ABHStackView { set; get; }

        [Outlet]        
        UIView AnchorView { set; get; }

        [Outlet]        
        UITableView CartTableView { set; get; }

        [Outlet]        
        RoundedCornerButton CheckoutButton { set; get; }

        [Outlet]
        UILabel JoinLabel { set; get; }

        [Outlet]
        UILabel PriceLabel { set; get; }

        [Outlet]        
        UIImageView RadioImage { set; get; }

        [Outlet]        
        NSLayoutConstraint RootViewHeightConstraint { set; get; }        

        [Outlet]        
        UILabel SigninLabel { set; get; }

        [Outlet]        
        UILabel SubtotalLabel { set; get; }

        #endregion

        /// <summary>
        /// Set-only property. Setting it stores the flag and fades the ABH stack view fully in
        /// (alpha 1) or out (alpha 0). A view at alpha 0 still keeps its place in the stack's
        /// layout, but UIKit stops delivering touches to it.
        /// </summary>
        public bool ABHViewVisible
        {
            set
            {
                _ABHViewVisible = value;
                ABHStackView.Alpha = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Points the base list controller at the storyboard-connected table, so its data source
        /// and reloads act on CartTableView.
        /// </summary>
        public override UITableView TableView => CartTableView;

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();                                                                 
        }

        /// <summary>
        /// Exported under the UIScrollViewDelegate selector so the Objective-C runtime can call it
        /// on each scroll when this object is the scroll view's delegate.
        /// </summary>
        [Export("scrollViewDidScroll:")]
        public void Scrolled(UIScrollView scrollView) 
        {
            // Converts the anchor's own bounds into the table's coordinates and tests them against
            // the scroll view's visible bounds. For example, an anchor at y 800 overlaps a
            // viewport spanning y 300 to 900, so scroll-to-top turns on. Once the viewport moves
            // past it, scroll-to-top turns off.
            if (AnchorView.CustomConvertRectToView(AnchorView.Bounds, TableView).IntersectsWith(scrollView.Bounds))
            {
                TableView.ScrollsToTop = true;
            }
            else
            {
                TableView.ScrollsToTop = false;
            }
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            // Reloads after base.ViewWillAppear so the rows match the view model each time the
            // cart comes back on screen, such as after returning from checkout.
            ReloadData();
        }

        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);
        }

        /// <summary>
        /// Runs after the base bindings and adds this screen's own label, button and visibility
        /// bindings; set.Apply() makes them take effect.
        /// </summary>
        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<CartViewController, CartViewModel>();
            set.Bind(SubtotalLabel).To(vm => vm.SubtotalTitle);
            set.Bind(PriceLabel).To(vm => vm.Subtotal);
            set.Bind(CheckoutButton).To(vm => vm.CheckoutCommand);
            set.Bind(CheckoutButton).For(v => v.BindTitle()).To(vm => vm.CheckoutButtonTitle);
            // AnchorView is shown or hidden by the view model, which in turn drives the
            // scroll-to-top test in Scrolled.
            set.Bind(AnchorView).For(v => v.BindVisible()).To(vm => vm.AnchorViewVisible);
            set.Apply();
        }

        /// <summary>
        /// Disposes each designer outlet and clears its reference. The null checks let the method
        /// run more than once, or with outlets that were never connected, without throwing.
        /// </summary>
        void ReleaseDesignerOutlets()
        { 
            if (ABHStackView != null)
            {
                ABHStackView.Dispose();
                ABHStackView = null; 
            }

            if (AnchorView != null)
            { 
                AnchorView.Dispose(); 
                AnchorView = null;
            }
            if (CartTableView != null)
            {
                CartTableView.Dispose();
                CartTableView = null; 
            }

            if (CheckoutButton != null)
            {
                CheckoutButton.Dispose();
                CheckoutButton = null;
            }

            if (JoinLabel != null)
            {
                JoinLabel.Dispose();
                JoinLabel = null;
            }

            if (PriceLabel != null)
            {
                PriceLabel.Dispose();
                PriceLabel = null;
            }

            if (RadioImage != null)
            {
                RadioImage.Dispose();
                RadioImage = null;
            }

            if (RootViewHeightConstraint != null)
            {
                RootViewHeightConstraint.Dispose();
                RootViewHeightConstraint = null;
            }
            
            if (SigninLabel != null)
            {
                SigninLabel.Dispose();
                SigninLabel = null;
            }
            
            if (SubtotalLabel != null)
            {
                SubtotalLabel.Dispose();
                SubtotalLabel = null;
            }
        }
    }
}
