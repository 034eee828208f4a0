/*
 * Shows the calibration steps as a modal list inside a navigation controller. The table outlet is
 * handed to the list base class. Its two mappings turn section-header and step view models into
 * their cells. ApplyBindings feeds the view model's ListItems into that table and sends
 * troubleshoot button taps to its help command.
 */
using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.Models;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.Core.ViewModels.FindDealer;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Tools.Helpers.DeviceDetection;
using Ralmevik.iOS.Tools.Helpers.Interface;
using Ralmevik.iOS.Tools.Helpers.Mapping;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells.MyPool;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.MyPool;

[MvvmCross.Platforms.Ios.Presenters.Attributes.MvxModalPresentationAttribute(WrapInNavigationController = true)]
[Register("AbhCalibrationViewController")]
public partial class AbhCalibrationViewController : BaseListViewController<AbhCalibrationViewModel>
{
    public override UITableView? TableView => StepsTableView;

    /// <summary>
    /// Each mapping pairs a view model type name with a cell type name through nameof, so renaming
    /// either class updates the string with it. Both mappings pass UpdateCell from the base class.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings =>
    [
        this.CreateCellViewModelMapping(nameof(AbhCalibrationStepsSectionHeaderViewModel), nameof(AbhCalibrationSectionHeaderCell), UpdateCell),
        this.CreateCellViewModelMapping(nameof(AbhCalibrationStepViewModel), nameof(AbhCalibrationStepCell), UpdateCell)
    ];

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        // Lets the content view's height follow its superview as the superview resizes.
        ContentView.AutoresizingMask = UIViewAutoresizing.FlexibleHeight;
        TroubleshootButton.Hidden = true;
    }
    protected override void ApplyBindings()
    {
        var set = this.CreateBindingSet<AbhCalibrationViewController, AbhCalibrationViewModel>();

        set.Bind(StepsTableView).To(vm => vm.ListItems).WithMappings(ViewModelMappings);
        set.Bind(TroubleshootButton).To(vm => vm.TroubleShootHelpCommand);

        // None of the bindings above take effect until Apply runs.
        set.Apply();
    }

    [Outlet]
    DynamicHeightTableView StepsTableView { get; set; }

    [Outlet]
    RoundedCornerButton TroubleshootButton { get; set; }

    void ReleaseDesignerOutlets()
    {
        if (StepsTableView != null)
        {
            StepsTableView.Dispose();
            StepsTableView = null;
        }

        if (TroubleshootButton != null)
        {
            TroubleshootButton.Dispose();
            TroubleshootButton = null;
        }
    }
}
