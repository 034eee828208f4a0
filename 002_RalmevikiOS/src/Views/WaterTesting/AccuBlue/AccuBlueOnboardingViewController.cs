/*
 * Shows the AccuBlue onboarding screen, modally inside a navigation controller. It has a welcome
 * label, an instructions label and a next button whose texts and action come from the view model.
 * ApplyBindings runs the base bindings first and then binds these outlets one way, so the view
 * model can change them but nothing flows back.
 */
using System;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;
using Ralmevik.SAL.ClientFramework.Data.DTO;
using Ralmevik.SAL.ClientFramework.Data.DTO.AccuBlue;
using Ralmevik.SAL.ClientFramework.Data.Location;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Constants;
using Ralmevik.iOS.Tools.Converters;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Octopus.Screens;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using Newtonsoft.Json;
using UIKit;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Networking;
using System.Timers;
using NebulaSDKiOS;
using MvvmCross.ViewModels;
using Ralmevik.Core.Helpers;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Tools.Views;
using MvvmCross.Presenters.Hints;

using static NebulaSDKiOS.LocationHints;
using static UIKit.UIButtonConfiguration;
using LocationHints = NebulaSDKiOS.LocationHints;
using Ralmevik.SAL.ClientFramework.Data.Waterlink;
using Shiny.BluetoothLE;
using Humanizer;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.WaterTesting.AccuBlue;

[MvxModalPresentation(WrapInNavigationController = true)]
[Register(nameof(AccuBlueOnboardingViewController))]
public partial class AccuBlueOnboardingViewController : BaseViewController<AccuBlueOnboardingViewModel>
{
    /// <summary>
    /// Outlets connected by name from the designer file.
    /// </summary>
    [Outlet]
    private UILabel InstructionsLabel { get; set; }
    [Outlet]
    private RoundedCornerButton NextButton { get; set; }
    [Outlet]
    private UILabel WelcomeLabel { get; set; }

    protected override void ApplyBindings()
    {
        // The base binds the screen's title (ViewTitle), cart count and busy state.
        base.ApplyBindings();

        // Without a view model nothing more can bind, so only the base bindings stay in place.
        if (_viewModel is null) return;

        var bindingSet = CreateBindingSet();

        bindingSet.Bind(WelcomeLabel).For(v => v.Text).To(vm => vm.WelcomeText).OneWay();
        bindingSet.Bind(InstructionsLabel).For(v => v.Text).To(vm => vm.InstructionText).OneWay();
        // Bound by the string "Title" rather than a property expression, so it resolves through a
        // named target binding for the button's title.
        bindingSet.Bind(NextButton).For("Title").To(vm => vm.NextButtonTitle).OneWay();

        // Binding the button without For uses its default target, so a tap runs NextCommand.
        bindingSet.Bind(NextButton).To(vm => vm.NextCommand).OneWay();

        // None of the bindings above take effect until Apply runs.
        bindingSet.Apply();
    }

    #region Memory Managment
    private void ReleaseDesignerOutlets()
    {
    }
    #endregion
}
