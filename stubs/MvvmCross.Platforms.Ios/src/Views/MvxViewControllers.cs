// Stand-in for MvvmCross.Platforms.Ios.Views (the view controllers that show a view model),
// written from the iOS app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using ObjCRuntime;
using UIKit;

namespace MvvmCross.Platforms.Ios.Views
{
    /// <summary>An iOS view: a view controller with a view model and a binding context.</summary>
    public interface IMvxIosView : IMvxView, IMvxBindingContextOwner
    {
        MvxViewModelRequest Request { get; set; }
    }

    /// <summary>
    /// Passes the view controller's life cycle to its view model: ViewDidLoad gives ViewCreated,
    /// ViewWillAppear ViewAppearing, ViewDidAppear ViewAppeared, ViewWillDisappear
    /// ViewDisappearing, ViewDidDisappear ViewDisappeared (and ViewDestroy when the controller
    /// is leaving its parent or being dismissed).
    /// </summary>
    internal static class MvxViewLifecycle
    {
        public static bool IsLeaving(UIViewController controller)
            => controller.IsMovingFromParentViewController || controller.IsBeingDismissed
               || (controller.NavigationController?.IsBeingDismissed ?? false);
    }

    public class MvxViewController : UIViewController, IMvxIosView
    {
        private IMvxViewModel _viewModel;

        public MvxViewController()
        {
        }

        public MvxViewController(NativeHandle handle) : base(handle)
        {
        }

        protected MvxViewController(string nibName, NSBundle bundle) : base(nibName, bundle)
        {
        }

        protected MvxViewController(string nibName) : this(nibName, null)
        {
        }

        public IMvxBindingContext BindingContext { get; set; } = new MvxTaskBasedBindingContext();

        public MvxViewModelRequest Request { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                DataContext = value;
                OnViewModelSet();
            }
        }

        protected virtual void OnViewModelSet()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            ViewModel?.ViewCreated();
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            ViewModel?.ViewAppearing();
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
            ViewModel?.ViewAppeared();
        }

        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);
            ViewModel?.ViewDisappearing();
        }

        public override void ViewDidDisappear(bool animated)
        {
            base.ViewDidDisappear(animated);
            ViewModel?.ViewDisappeared();
            if (MvxViewLifecycle.IsLeaving(this))
                ViewModel?.ViewDestroy(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                BindingContext?.ClearAllBindings();
            base.Dispose(disposing);
        }
    }

    public class MvxViewController<TViewModel> : MvxViewController, IMvxView<TViewModel> where TViewModel : class, IMvxViewModel
    {
        public MvxViewController()
        {
        }

        public MvxViewController(NativeHandle handle) : base(handle)
        {
        }

        protected MvxViewController(string nibName, NSBundle bundle) : base(nibName, bundle)
        {
        }

        protected MvxViewController(string nibName) : base(nibName, null)
        {
        }

        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }

    /// <summary>The generic view controller the app's own base view controller derives from.</summary>
    public class MvxBaseViewController<TViewModel> : MvxViewController<TViewModel> where TViewModel : class, IMvxViewModel
    {
        public MvxBaseViewController()
        {
        }

        public MvxBaseViewController(NativeHandle handle) : base(handle)
        {
        }

        public MvxBaseViewController(nint handle) : base(new NativeHandle(handle))
        {
        }

        protected MvxBaseViewController(string nibName, NSBundle bundle) : base(nibName, bundle)
        {
        }

        public MvxBaseViewController(string nibName) : base(nibName, null)
        {
        }
    }

    /// <summary>A tab bar controller whose tabs are view controllers the presenter hands it.</summary>
    public interface IMvxTabBarViewController
    {
        void ShowTabView(UIViewController viewController, MvxTabPresentationAttribute attribute);
        bool ShowChildView(UIViewController viewController);
        bool CloseChildViewModel(IMvxViewModel viewModel, bool animated);
        bool CanShowChildView();
    }

    /// <summary>
    /// Holds the tabs: each tab view the presenter shows is added (wrapped in a navigation
    /// controller when its attribute says so) with the title and icons of its attribute; a
    /// child shown while the tab bar is on top is pushed on the selected tab's navigation
    /// controller.
    /// </summary>
    public class MvxTabBarViewController : UITabBarController, IMvxIosView, IMvxTabBarViewController
    {
        private IMvxViewModel _viewModel;
        private readonly List<UIViewController> _tabs = new List<UIViewController>();

        public MvxTabBarViewController()
        {
        }

        public MvxTabBarViewController(NativeHandle handle) : base(handle)
        {
        }

        public IMvxBindingContext BindingContext { get; set; } = new MvxTaskBasedBindingContext();

        public MvxViewModelRequest Request { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                DataContext = value;
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            ViewModel?.ViewCreated();
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            ViewModel?.ViewAppearing();
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
            ViewModel?.ViewAppeared();
        }

        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);
            ViewModel?.ViewDisappearing();
        }

        public override void ViewDidDisappear(bool animated)
        {
            base.ViewDidDisappear(animated);
            ViewModel?.ViewDisappeared();
        }

        public virtual void ShowTabView(UIViewController viewController, MvxTabPresentationAttribute attribute)
        {
            if (attribute.WrapInNavigationController)
                viewController = new UINavigationController(viewController);

            SetTitleAndTabBarItem(viewController, attribute);

            _tabs.Add(viewController);
            ViewControllers = _tabs.ToArray();
        }

        protected virtual void SetTitleAndTabBarItem(UIViewController viewController, MvxTabPresentationAttribute attribute)
        {
            viewController.Title = attribute.TabName;
            viewController.TabBarItem = new UITabBarItem(
                attribute.TabName,
                string.IsNullOrEmpty(attribute.TabIconName) ? null : UIImage.FromBundle(attribute.TabIconName),
                string.IsNullOrEmpty(attribute.TabSelectedIconName) ? null : UIImage.FromBundle(attribute.TabSelectedIconName));
            if (!string.IsNullOrEmpty(attribute.TabAccessibilityIdentifier))
                viewController.TabBarItem.AccessibilityIdentifier = attribute.TabAccessibilityIdentifier;
        }

        public virtual bool CanShowChildView() => SelectedViewController is UINavigationController;

        public virtual bool ShowChildView(UIViewController viewController)
        {
            if (SelectedViewController is not UINavigationController navigationController)
                return false;
            navigationController.PushViewController(viewController, true);
            return true;
        }

        public virtual bool CloseChildViewModel(IMvxViewModel viewModel, bool animated)
        {
            foreach (var navigationController in (ViewControllers ?? Array.Empty<UIViewController>()).OfType<UINavigationController>())
            {
                var controllers = navigationController.ViewControllers;
                var index = Array.FindIndex(controllers, c => c is IMvxView view && ReferenceEquals(view.ViewModel, viewModel));
                if (index <= 0)
                    continue;
                if (index == controllers.Length - 1)
                    navigationController.PopViewController(animated);
                else
                    navigationController.ViewControllers = controllers.Where((_, i) => i != index).ToArray();
                return true;
            }
            return false;
        }
    }

    public class MvxTabBarViewController<TViewModel> : MvxTabBarViewController, IMvxView<TViewModel> where TViewModel : class, IMvxViewModel
    {
        public MvxTabBarViewController()
        {
        }

        public MvxTabBarViewController(NativeHandle handle) : base(handle)
        {
        }

        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }

    public static class MvxIosViewExtensions
    {
        /// <summary>The view model of a view controller (or null when it shows none).</summary>
        public static IMvxViewModel GetViewModel(this UIViewController viewController)
            => (viewController as IMvxView)?.ViewModel;
    }
}
