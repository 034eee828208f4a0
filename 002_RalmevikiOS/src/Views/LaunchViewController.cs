/*
 * Runs the launch screen: it hides the navigation bar, waits one second, fades the image in over
 * 1.5 seconds and then calls the view model's LaunchAfterAnimation. The presentation attribute
 * makes this controller the root, wrapped in a navigation controller.
 */
using System;
using System.Threading.Tasks;
using Prisatix.MAUI.Abstraction;
using Foundation;
using UIKit;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Account;
using MvvmCross.Platforms.Ios.Presenters.Attributes;

namespace Ralmevik.iOS.Views
{
    [MvxRootPresentation(WrapInNavigationController = true)]
    [Register(nameof(LaunchViewController))]
    public partial class LaunchViewController :BaseViewController<LaunchViewModel>
    {

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // This is set again in ViewWillAppear, so the bar is hidden again each time the screen
            // comes back.
            NavigationController.NavigationBarHidden = true;
            // The call is not awaited: ViewDidLoad returns at once and the animation runs on its
            // own.
            AnimateAsync();
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            NavigationController.NavigationBarHidden = true;
           
        }

        async void AnimateAsync()
        {
            // Example: one second of waiting plus a 1.5-second fade means LaunchAfterAnimation is
            // called about 2.5 seconds after the view loads.
            await Task.Delay(1000);
            _imageView.Alpha = 0;
            await UIView.AnimateNotifyAsync(1.5, 0, UIViewAnimationOptions.CurveEaseInOut, () =>
            {
                _imageView.Alpha = 1;
            });
            ViewModel.LaunchAfterAnimation();
        }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
