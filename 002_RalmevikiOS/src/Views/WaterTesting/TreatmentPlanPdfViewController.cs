/*
 * Declares the treatment plan PDF screen, presented modally in a navigation controller; its
 * overrides only call the base or do nothing.
 */
using System;
using Foundation;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;

namespace Ralmevik.iOS.Views.WaterTesting;

[MvxModalPresentation(WrapInNavigationController = true)]
[Register(nameof(TreatmentPlanPdfViewController))]
public class TreatmentPlanPdfViewController : BaseViewController<TreatmentPlanPdfViewModel>
{
    protected readonly UIBarButtonItem _rightButton;

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
    }

    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);
    }

    /// <summary>
    /// Empty and without a base call, so no bindings are applied for this screen.
    /// </summary>
    protected override void ApplyBindings()
    {
    }

    #region Memory Managment
    private void ReleaseDesignerOutlets()
    {
    }
    #endregion
}
