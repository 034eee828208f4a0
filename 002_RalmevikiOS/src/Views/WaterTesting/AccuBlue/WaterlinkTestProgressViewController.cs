/*
 * Shows the progress of a running Waterlink water test, full screen and modal inside a navigation
 * controller. A circular ring and a text label are bound one way to the view model's progress
 * values, and the cart icon is switched off. A close button on the left of the navigation bar
 * stops the test through NebulaCommunicationsManager. It then dismisses this controller without
 * animation and closes the popover held by PopoverManager.
 */
using System;
using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Constants;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;

using NebulaSDKiOS;
using UIKit;
using static Ralmevik.iOS.Tools.Helpers.PopoverPath;

namespace Ralmevik.iOS.Views.WaterTesting.AccuBlue;

[MvxModalPresentation(ModalPresentationStyle = UIModalPresentationStyle.FullScreen, WrapInNavigationController = true)]
[Register(nameof(WaterlinkTestProgressViewController))]
public partial class WaterlinkTestProgressViewController : BaseViewController<WaterlinkTestProgressViewModel>
{
    [Outlet]
    private UILabel PleaseStayNearDeviceLabel { get; set; }

    [Outlet]
    private CircularProgressView Progress { get; set; }

    [Outlet]
    private UILabel ProgressLabel { get; set; }

    [Outlet]
    private UILabel RunningWaterTestLabel { get; set; }

    [Outlet]
    private UILabel TipLabel { get; set; }

    /// <summary>
    /// Tells the base controller not to put the cart icon on this screen.
    /// </summary>
    protected override bool ShowCartIcon => false;


    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        // The title is fixed text, set on the view model after the base has loaded the view.
        _viewModel.ViewTitle = "Waterlink Spin Touch";

        // The dismiss button shows the XLight image and calls ClosePressed when tapped.
        UIBarButtonItem dismissButton = new UIBarButtonItem(UIImage.FromBundle(ImageConstants.XLight), UIBarButtonItemStyle.Plain, ClosePressed);

        NavigationItem.LeftBarButtonItem = dismissButton;
    }

    protected override void ApplyBindings()
    {
        // Unlike the other screens, this override does not call base.ApplyBindings, and it binds
        // nothing when the view model is missing.
        if (_viewModel is null) return;

        var bindingSet = CreateBindingSet();
        // The ring follows the progress (0 to 100) and the label its text.
        bindingSet.Bind(Progress).For(v => v.ProgressPercent).To(vm => vm.WaterTestProgress).OneWay();
        // Binding the label without For uses its default target, its text.
        bindingSet.Bind(ProgressLabel).To(vm => vm.WaterTestProgressText).OneWay();

        bindingSet.Apply();
    }

    #region Memory Managment
    private void ReleaseDesignerOutlets()
    {
    }
    #endregion

    void ClosePressed(object sender, EventArgs e)
    {
        // The test is stopped before the screen goes away. The controller is then dismissed
        // without animation and the popover is closed.
        NebulaCommunicationsManager.Current.StopTest();
        this.DismissViewController(false, null);
        PopoverManager.Instance.DismissPopover();
    }
}
