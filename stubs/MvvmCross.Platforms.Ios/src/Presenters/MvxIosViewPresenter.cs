// Stand-in for MvvmCross.Platforms.Ios.Presenters (the iOS view presenter), written from the iOS
// app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.Exceptions;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Attributes;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using UIKit;

namespace MvvmCross.Platforms.Ios.Presenters
{
    /// <summary>
    /// Presents iOS view controllers for view model requests by choosing a show or close action
    /// from a table keyed on the presentation attribute type (root, child, modal or tab); later
    /// shows, closes and pop hints read shared state kept by the presenter, namely the root
    /// navigation controller, the tab bar on screen and the list of modals.
    /// </summary>
    public interface IMvxIosViewPresenter : IMvxViewPresenter
    {
    }

    /// <summary>Where the presenter finds the window it shows its views in.</summary>
    public class MvxIosWindowManager
    {
        public MvxIosWindowManager(UIWindow window)
        {
            Window = window;
        }

        public UIWindow Window { get; }
    }

    /// <summary>
    /// Shows the view controller registered for a view model, as its presentation attribute asks:
    /// root (the window's root view controller, wrapped in a navigation controller on request),
    /// child (pushed on the navigation controller of the top modal, else of the tab bar's selected
    /// tab, else the root's), modal (presented over the top view controller) or tab (added to the
    /// tab bar controller on screen). A view without an attribute is shown as the root when there
    /// is none yet, else as a child. Closing a view model dismisses or pops its view controller.
    /// </summary>
    public class MvxIosViewPresenter : MvxViewPresenter, IMvxIosViewPresenter
    {
        private readonly Dictionary<Type, MvxPresentationAttributeAction> _attributeTypesToActionsDictionary = new Dictionary<Type, MvxPresentationAttributeAction>();

        public MvxIosViewPresenter(IUIApplicationDelegate applicationDelegate, UIWindow window)
        {
            ApplicationDelegate = applicationDelegate;
            Window = window;
            WindowManager = new MvxIosWindowManager(window);
            AddPresentationHintHandler<MvxPopToRootPresentationHint>(HandlePopToRootHint);
            AddPresentationHintHandler<MvxPopPresentationHint>(HandlePopHint);
            RegisterAttributeTypes();
        }

        protected IUIApplicationDelegate ApplicationDelegate { get; }

        protected UIWindow Window { get; }

        public MvxIosWindowManager WindowManager { get; }

        /// <summary>The root navigation controller (when the root is wrapped in one).</summary>
        public UINavigationController MasterNavigationController { get; protected set; }

        /// <summary>The tab bar controller on screen, if any.</summary>
        public IMvxTabBarViewController TabBarViewController { get; protected set; }

        /// <summary>The presented modal view controllers, first presented first.</summary>
        public List<UIViewController> ModalViewControllers { get; } = new List<UIViewController>();

        protected IDictionary<Type, MvxPresentationAttributeAction> AttributeTypesToActionsDictionary => _attributeTypesToActionsDictionary;

        /// <summary>What shows and closes a view for each attribute type; a subclass adds its own.</summary>
        public virtual void RegisterAttributeTypes()
        {
            _attributeTypesToActionsDictionary[typeof(MvxRootPresentationAttribute)] = new MvxPresentationAttributeAction
            {
                ShowAction = (viewType, attribute, request) => ShowRootViewController(CreateViewController(viewType, request), (MvxRootPresentationAttribute)attribute, request),
                // A root with views pushed above it leaves the navigation stack; the last one stays.
                CloseAction = (viewModel, attribute) => Task.FromResult(MasterNavigationController != null
                                                                        && MasterNavigationController.ViewControllers.Length > 1
                                                                        && PopFrom(MasterNavigationController, viewModel, false)),
            };
            _attributeTypesToActionsDictionary[typeof(MvxChildPresentationAttribute)] = new MvxPresentationAttributeAction
            {
                ShowAction = (viewType, attribute, request) => ShowChildViewController(CreateViewController(viewType, request), (MvxChildPresentationAttribute)attribute, request),
                CloseAction = (viewModel, attribute) => CloseChildViewController(viewModel, (MvxChildPresentationAttribute)attribute),
            };
            _attributeTypesToActionsDictionary[typeof(MvxModalPresentationAttribute)] = new MvxPresentationAttributeAction
            {
                ShowAction = (viewType, attribute, request) => ShowModalViewController(CreateViewController(viewType, request), (MvxModalPresentationAttribute)attribute, request),
                CloseAction = (viewModel, attribute) => CloseModalViewController(viewModel, (MvxModalPresentationAttribute)attribute),
            };
            _attributeTypesToActionsDictionary[typeof(MvxTabPresentationAttribute)] = new MvxPresentationAttributeAction
            {
                ShowAction = (viewType, attribute, request) => ShowTabViewController(CreateViewController(viewType, request), (MvxTabPresentationAttribute)attribute, request),
                CloseAction = (viewModel, attribute) => Task.FromResult(false),
            };
        }

        protected virtual Type GetViewType(Type viewModelType)
            => Mvx.IoCProvider.Resolve<IMvxViewsContainer>().GetViewType(viewModelType);

        /// <summary>The attribute of the view type, or a default one: root when there is no root yet, else child.</summary>
        public virtual IMvxPresentationAttribute GetPresentationAttribute(Type viewType, Type viewModelType)
        {
            var attribute = viewType.GetCustomAttributes(typeof(IMvxPresentationAttribute), true)
                                    .OfType<IMvxPresentationAttribute>()
                                    .FirstOrDefault(a => a.ViewModelType == null || a.ViewModelType == viewModelType);
            if (attribute == null)
            {
                // For a view without an attribute, this stub picks root only when the window has
                // no root view controller yet. MvvmCross instead picks root when there is no
                // master navigation controller and no tab bar that can show children, so an
                // unwrapped root here makes the next unattributed view a child.
                if (Window.RootViewController == null)
                    attribute = new MvxRootPresentationAttribute { WrapInNavigationController = true };
                else
                    attribute = new MvxChildPresentationAttribute();
            }

            attribute.ViewType ??= viewType;
            attribute.ViewModelType ??= viewModelType;
            return attribute;
        }

        private MvxPresentationAttributeAction ActionFor(IMvxPresentationAttribute attribute)
        {
            for (var type = attribute.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                if (_attributeTypesToActionsDictionary.TryGetValue(type, out var action))
                    return action;
            }

            throw new MvxException("No presentation action for attribute {0}", attribute.GetType().Name);
        }

        public override Task<bool> Show(MvxViewModelRequest request)
        {
            var viewType = GetViewType(request.ViewModelType);
            var attribute = GetPresentationAttribute(viewType, request.ViewModelType);
            return ActionFor(attribute).ShowAction(viewType, attribute, request);
        }

        public override async Task<bool> Close(IMvxViewModel viewModel)
        {
            var controller = FindViewController(viewModel);
            if (controller == null)
                return false;
            var attribute = GetPresentationAttribute(controller.GetType(), viewModel.GetType());
            if (await ActionFor(attribute).CloseAction(viewModel, attribute))
                return true;

            // Closing the root: nothing to go back to, the view model is finished.
            viewModel.ViewDestroy(true);
            return false;
        }

        /// <summary>Makes the view controller for the request and gives it its view model.</summary>
        protected virtual UIViewController CreateViewController(Type viewType, MvxViewModelRequest request)
        {
            // This stub builds the controller by reflection, so the view type needs a
            // parameterless constructor, which may be private. MvvmCross creates the view through
            // its registered iOS view creator instead.
            var controller = (UIViewController)Activator.CreateInstance(viewType, true);
            if (controller is IMvxIosView view)
            {
                view.Request = request;
                var viewModel = (request as MvxViewModelInstanceRequest)?.ViewModelInstance
                                ?? Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
                view.ViewModel = viewModel;
            }
            return controller;
        }

        protected virtual Task<bool> ShowRootViewController(UIViewController viewController, MvxRootPresentationAttribute attribute, MvxViewModelRequest request)
        {
            foreach (var modal in ModalViewControllers.ToList())
                modal.DismissViewController(false, null);
            ModalViewControllers.Clear();

            TabBarViewController = viewController as IMvxTabBarViewController;
            if (attribute.WrapInNavigationController)
            {
                MasterNavigationController = CreateNavigationController(viewController);
                SetWindowRootViewController(MasterNavigationController);
            }
            else
            {
                MasterNavigationController = null;
                SetWindowRootViewController(viewController);
            }
            return Task.FromResult(true);
        }

        protected virtual void SetWindowRootViewController(UIViewController controller)
        {
            Window.RootViewController = controller;
        }

        protected virtual Task<bool> ShowChildViewController(UIViewController viewController, MvxChildPresentationAttribute attribute, MvxViewModelRequest request)
        {
            if (viewController is IMvxTabBarViewController tabBar)
                TabBarViewController = tabBar;

            var topModal = ModalViewControllers.LastOrDefault();
            if (topModal is UINavigationController modalNavigation)
            {
                modalNavigation.PushViewController(viewController, attribute.Animated);
                return Task.FromResult(true);
            }

            if (TabBarViewController != null && TabBarViewController.CanShowChildView() && !(viewController is IMvxTabBarViewController)
                && IsOnTopOfMaster(TabBarViewController as UIViewController))
            {
                return Task.FromResult(TabBarViewController.ShowChildView(viewController));
            }

            if (MasterNavigationController != null)
            {
                MasterNavigationController.PushViewController(viewController, attribute.Animated);
                return Task.FromResult(true);
            }

            // No navigation controller to push on: the view becomes the root.
            return ShowRootViewController(viewController, new MvxRootPresentationAttribute { WrapInNavigationController = true }, request);
        }

        private bool IsOnTopOfMaster(UIViewController controller)
            => controller != null && (MasterNavigationController == null || MasterNavigationController.TopViewController == controller
                                      || Window.RootViewController == controller);

        protected virtual Task<bool> ShowModalViewController(UIViewController viewController, MvxModalPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var presented = attribute.WrapInNavigationController ? CreateNavigationController(viewController) : viewController;
            presented.ModalPresentationStyle = attribute.ModalPresentationStyle;
            presented.ModalTransitionStyle = attribute.ModalTransitionStyle;

            var presenter = ModalViewControllers.LastOrDefault() ?? Window.RootViewController;
            ModalViewControllers.Add(presented);
            presenter.PresentViewController(presented, attribute.Animated, null);
            if (presented.PresentationController != null)
                presented.PresentationController.Delegate = new MvxModalPresentationControllerDelegate(this, presented);
            return Task.FromResult(true);
        }

        /// <summary>A modal the user dismissed himself (swiped down) leaves the list of modals, with those above it.</summary>
        protected virtual void ModalDismissed(UIViewController viewController)
        {
            var index = ModalViewControllers.IndexOf(viewController);
            if (index >= 0)
                ModalViewControllers.RemoveRange(index, ModalViewControllers.Count - index);
        }

        private class MvxModalPresentationControllerDelegate : Foundation.NSObject, IUIAdaptivePresentationControllerDelegate
        {
            private readonly MvxIosViewPresenter _presenter;
            private readonly UIViewController _viewController;

            public MvxModalPresentationControllerDelegate(MvxIosViewPresenter presenter, UIViewController viewController)
            {
                _presenter = presenter;
                _viewController = viewController;
            }

            public void DidDismiss(UIPresentationController presentationController) => _presenter.ModalDismissed(_viewController);
        }

        protected virtual Task<bool> ShowTabViewController(UIViewController viewController, MvxTabPresentationAttribute attribute, MvxViewModelRequest request)
        {
            if (TabBarViewController == null)
                throw new MvxException("A tab view ({0}) is shown while no tab bar controller is on screen", viewController.GetType().Name);
            TabBarViewController.ShowTabView(viewController, attribute);
            return Task.FromResult(true);
        }

        protected virtual UINavigationController CreateNavigationController(UIViewController viewController)
            => new UINavigationController(viewController);

        protected virtual async Task<bool> CloseModalViewController(IMvxViewModel viewModel, MvxModalPresentationAttribute attribute)
        {
            var modal = ModalViewControllers.LastOrDefault(m => Holds(m, viewModel));
            if (modal == null)
                return false;

            // A view model pushed inside a modal navigation controller is popped, not dismissed.
            if (modal is UINavigationController navigation && !(navigation.ViewControllers.FirstOrDefault() is IMvxView first && ReferenceEquals(first.ViewModel, viewModel)))
                return PopFrom(navigation, viewModel, attribute.Animated);

            var index = ModalViewControllers.IndexOf(modal);
            ModalViewControllers.RemoveRange(index, ModalViewControllers.Count - index);
            await modal.DismissViewControllerAsync(attribute.Animated);
            return true;
        }

        protected virtual Task<bool> CloseChildViewController(IMvxViewModel viewModel, MvxChildPresentationAttribute attribute)
        {
            var modal = ModalViewControllers.LastOrDefault(m => Holds(m, viewModel));
            if (modal is UINavigationController modalNavigation)
                return Task.FromResult(PopFrom(modalNavigation, viewModel, attribute.Animated));

            if (TabBarViewController != null && TabBarViewController.CloseChildViewModel(viewModel, attribute.Animated))
                return Task.FromResult(true);

            if (MasterNavigationController != null)
                return Task.FromResult(PopFrom(MasterNavigationController, viewModel, attribute.Animated));
            return Task.FromResult(false);
        }

        private static bool PopFrom(UINavigationController navigation, IMvxViewModel viewModel, bool animated)
        {
            var controllers = navigation.ViewControllers;
            var index = Array.FindIndex(controllers, c => c is IMvxView v && ReferenceEquals(v.ViewModel, viewModel));
            if (index < 0)
                return false;
            if (index == controllers.Length - 1)
            {
                if (controllers.Length > 1)
                    navigation.PopViewController(animated);
                else
                    navigation.ViewControllers = Array.Empty<UIViewController>();
            }
            else
            {
                navigation.ViewControllers = controllers.Where((_, i) => i != index).ToArray();
            }
            if (index != controllers.Length - 1 && controllers[index] is IMvxView removed)
                removed.ViewModel?.ViewDestroy(true);
            return true;
        }

        private static bool Holds(UIViewController controller, IMvxViewModel viewModel)
        {
            if (controller is IMvxView view && ReferenceEquals(view.ViewModel, viewModel))
                return true;
            if (controller is UINavigationController navigation)
                return navigation.ViewControllers.Any(c => Holds(c, viewModel));
            if (controller is UITabBarController tabBar)
                return (tabBar.ViewControllers ?? Array.Empty<UIViewController>()).Any(c => Holds(c, viewModel));
            return false;
        }

        /// <summary>The view controller on screen that shows the view model.</summary>
        protected UIViewController FindViewController(IMvxViewModel viewModel)
        {
            IEnumerable<UIViewController> Walk(UIViewController controller)
            {
                if (controller == null)
                    yield break;
                yield return controller;
                IEnumerable<UIViewController> children = controller switch
                {
                    UINavigationController navigation => navigation.ViewControllers,
                    UITabBarController tabBar => tabBar.ViewControllers ?? Array.Empty<UIViewController>(),
                    _ => controller.ChildViewControllers,
                };
                foreach (var child in children)
                    foreach (var found in Walk(child))
                        yield return found;
            }

            return ModalViewControllers.AsEnumerable().Reverse().Append(Window.RootViewController)
                                       .SelectMany(Walk)
                                       .FirstOrDefault(c => c is IMvxView v && ReferenceEquals(v.ViewModel, viewModel));
        }

        private Task<bool> HandlePopToRootHint(MvxPopToRootPresentationHint hint)
        {
            foreach (var modal in ModalViewControllers.AsEnumerable().Reverse().ToList())
                modal.DismissViewController(false, null);
            ModalViewControllers.Clear();
            var navigation = (TabBarViewController as UITabBarController)?.SelectedViewController as UINavigationController ?? MasterNavigationController;
            navigation?.PopToRootViewController(hint.Animated);
            return Task.FromResult(true);
        }

        private Task<bool> HandlePopHint(MvxPopPresentationHint hint)
        {
            var navigation = ModalViewControllers.LastOrDefault() as UINavigationController
                             ?? (TabBarViewController as UITabBarController)?.SelectedViewController as UINavigationController
                             ?? MasterNavigationController;
            var target = navigation?.ViewControllers.LastOrDefault(c => c is IMvxView v && hint.ViewModelToPopTo.IsInstanceOfType(v.ViewModel));
            if (target == null)
                return Task.FromResult(false);
            navigation.PopToViewController(target, hint.Animated);
            return Task.FromResult(true);
        }
    }
}
