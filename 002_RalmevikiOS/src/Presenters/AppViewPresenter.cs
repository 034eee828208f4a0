using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platforms.Ios.Presenters;
using MvvmCross.Views;
using Foundation;
using Ralmevik.iOS.CustomControls;
using Ralmevik.Core.Routing.Presentation;
using UIKit;

namespace Ralmevik.iOS.Presenters;

/// <summary>
/// The iOS presenter with the app's own presentation hints, as the Android TabPresenter handles
/// them: closing every modal, popping back to a view model's view, and taking a view model's
/// view out of the back stack. Setup creates it.
/// </summary>
public class AppViewPresenter : MvxIosViewPresenter
{
    public AppViewPresenter(IUIApplicationDelegate applicationDelegate, UIWindow window) : base(applicationDelegate, window)
    {
        AddPresentationHintHandler<CloseModalPresentationHint>(HandleCloseModalsPresentationHint);
        AddPresentationHintHandler<PopToViewModelPresentationHint>(HandlePopToViewModelPresentationHint);
        AddPresentationHintHandler<RemoveViewModelFromBackStackHint>(HandleRemoveViewModelFromBackStackHint);
        AddPresentationHintHandler<ShowDialogPresentationHint>(HandleShowDialogPresentationHint);
        AddPresentationHintHandler<HideDialogPresentationHint>(HandleHideDialogPresentationHint);
    }

    private DialogView _currentDialog;

    /// <summary>
    /// Shows the dialog view named after the view model (RewardInfoDialogViewModel by
    /// RewardInfoDialogView) over the window; any open dialog is dismissed first.
    /// </summary>
    private Task<bool> HandleShowDialogPresentationHint(ShowDialogPresentationHint hint)
    {
        HandleHideDialogPresentationHint(new HideDialogPresentationHint());
        var name = hint.DialogViewModel.GetType().Name.Replace("ViewModel", "View");
        if (NibLoader.FindClass(name) == null)
            return Task.FromResult(false);
        var view = UINib.FromName(name, NSBundle.MainBundle).Instantiate(null, null).OfType<BaseView>().FirstOrDefault();
        if (view == null)
            return Task.FromResult(false);
        view.Bind(hint.DialogViewModel);
        var dialog = new DialogView(view);
        dialog.OnDismiss += (s, e) => { if (_currentDialog == dialog) _currentDialog = null; };
        _currentDialog = dialog;
        dialog.Show();
        return Task.FromResult(true);
    }

    private Task<bool> HandleHideDialogPresentationHint(HideDialogPresentationHint hint)
    {
        if (_currentDialog == null)
            return Task.FromResult(false);
        var dialog = _currentDialog;
        _currentDialog = null;
        dialog.Dismiss();
        return Task.FromResult(true);
    }

    private async Task<bool> HandleCloseModalsPresentationHint(CloseModalPresentationHint hint)
    {
        if (ModalViewControllers.Count == 0)
            return false;
        var first = ModalViewControllers[0];
        ModalViewControllers.Clear();
        // Dismissed by what presented it, which takes every modal above it too (the modal itself
        // would dismiss only what it presents).
        await (first.PresentingViewController ?? first).DismissViewControllerAsync(true);
        return true;
    }

    private Task<bool> HandlePopToViewModelPresentationHint(PopToViewModelPresentationHint hint)
    {
        foreach (var navigation in NavigationControllers())
        {
            var target = navigation.ViewControllers.LastOrDefault(c => (c as IMvxView)?.ViewModel?.GetType() == hint.ViewModelToPopTo);
            if (target != null)
            {
                navigation.PopToViewController(target, true);
                return Task.FromResult(true);
            }
        }
        return Task.FromResult(false);
    }

    private Task<bool> HandleRemoveViewModelFromBackStackHint(RemoveViewModelFromBackStackHint hint)
    {
        foreach (var navigation in NavigationControllers())
        {
            var controllers = navigation.ViewControllers;
            var kept = controllers.Where((c, i) => i == controllers.Length - 1 || (c as IMvxView)?.ViewModel?.GetType() != hint.ViewModelTypeToRemove).ToArray();
            if (kept.Length != controllers.Length)
            {
                navigation.ViewControllers = kept;
                return Task.FromResult(true);
            }
        }
        return Task.FromResult(false);
    }

    /// <summary>The navigation controllers on screen, topmost first: the modals', the selected tab's, the root's.</summary>
    private IEnumerable<UINavigationController> NavigationControllers()
    {
        foreach (var modal in Enumerable.Reverse(ModalViewControllers))
            if (modal is UINavigationController navigation)
                yield return navigation;
        var root = Window.RootViewController;
        if (root is UINavigationController rootNavigation)
        {
            if (rootNavigation.TopViewController is UITabBarController rootTabs && rootTabs.SelectedViewController is UINavigationController rootTab)
                yield return rootTab;
            yield return rootNavigation;
        }
        else if (root is UITabBarController tabs && tabs.SelectedViewController is UINavigationController tab)
            yield return tab;
    }
}
