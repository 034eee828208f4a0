/*
 * Base for the app's screens, adding a busy overlay, a cart button on the right of the navigation
 * bar and an optional logo on the left. ViewDidLoad creates the cart button when ShowCartIcon is
 * set, then calls ApplyBindings, which subclasses extend after calling the base. ViewWillAppear
 * puts the buttons into the navigation item each time the screen shows. Title, cart count, cart
 * command and busy state are bound by name, so a view model lacking any of them still works.
 */
using Ralmevik.iOS.CustomControls;
using MvvmCross.ViewModels;
using System;
using UIKit;
using Ralmevik.iOS.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Views;

namespace Ralmevik.iOS.View.Base
{
    public partial class BaseViewController<TViewModel> : MvxBaseViewController<TViewModel> where TViewModel : class, IMvxViewModel
    {
        private LoadingOverlay _loadingOverlay;
        private bool _isBusy;
        private CartBarButtonItem _cartButton;
        
        /// <summary>
        /// The setter only queues work on the main thread, and the getter returns the state that
        /// work last recorded. Reading it right after a set may therefore give the old value.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                InvokeOnMainThread(() => ToggleLoadingIndicator(value));
            }
        }

        public string NavigationItemTitle { get => Title; set => Title = value; }

        protected virtual bool ShowsRalmevikLogoOnNavigationBar { get; }

        protected virtual bool ShowCartIcon { get; } = true;
        
        public BaseViewController() { }

        public BaseViewController(nint handle) : base(handle) { }

        public BaseViewController(string nibName) : base(nibName) { }
        
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // With ShowCartIcon false the field stays null, and ViewWillAppear sets a null right
            // button.
            _cartButton = ShowCartIcon ? new CartBarButtonItem() : null;

            ApplyBindings();
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            
            UIBarButtonItem leftButton = null;
            
            if (ShowsRalmevikLogoOnNavigationBar)
            {
                leftButton = new LogoBarButtonItem();
            }

            NavigationItem.SetRightBarButtonItem(_cartButton, false);
            NavigationItem.SetLeftBarButtonItem(leftButton, false);
        }

        protected virtual void ApplyBindings()
        {
            var set = this.CreateBindingSet<BaseViewController<TViewModel>, TViewModel>();

            // These string paths are resolved at runtime; a view model without CartItemCount or IsBusy
            // simply does not update.
            set.Bind(this).For(v => v.NavigationItemTitle).To("ViewTitle");

            if (ShowCartIcon) set.Bind(_cartButton).For(v => v.Count).To("CartItemCount");
            // A tap on the cart button opens the cart.
            if (ShowCartIcon) set.Bind(_cartButton).To("ViewCartCommand");
            
            set.Bind(this).For(v => v.IsBusy).To("IsBusy");

            set.Apply();
        }

        private void ToggleNetworkActivityIndicator(bool loading)
        {
            UIApplication.SharedApplication.NetworkActivityIndicatorVisible = loading;
        }
        
        private void ToggleLoadingIndicator(bool value)
        {
            // The helper receives the old and new states and the overlay by reference, and returns
            // the state to keep.
            _isBusy = View.UpdateLoadingIndicator(_isBusy, value, ref _loadingOverlay);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (IsViewLoaded) View.EndEditing(true);
                ToggleNetworkActivityIndicator(false);
            }

            base.Dispose(disposing);
        }
    }
}
