/*
 * Shows the results of a water test for WaterTestSummaryViewModel in the designer-made
 * SummaryTableView, which TableView returns to the base list controller. ViewModelMappings pairs
 * the header, per-chemical result, plain text and error view models with their cells. ViewDidLoad
 * moves the submit button into its container and makes the container the table footer.
 * ApplyBindings then binds the button's command and title to the view model, and OnClick selects
 * the first tab through the messenger and returns to the tab bar.
 */
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.Entities;
using Ralmevik.iOS.Extentions;
using Ralmevik.iOS.TabBar;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Views.Base;
using MvvmCross;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.WaterTesting;

[MvxChildPresentation]
[Register("WaterTestSummaryViewController")]
public partial class WaterTestSummaryViewController : Ralmevik.iOS.View.Base.BaseListViewController<WaterTestSummaryViewModel>
{
    #region Outlets

    [Outlet]
    UIKit.UIView ButtonContainerView { get; set; }

    [Outlet]
    UIKit.UIButton SubmitButton { get; set; }

    [Outlet]
    UIKit.UITableView SummaryTableView { get; set; }

    #endregion

    #region Disposal

    /// <summary>
    /// Each outlet is disposed only if it is set and is then nulled, so a repeated call does
    /// nothing more.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ReleaseDesignerOutlets()
    {
        if (ButtonContainerView != null)
        {
            ButtonContainerView.Dispose();
            ButtonContainerView = null;
        }

        if (SubmitButton != null)
        {
            SubmitButton.Dispose();
            SubmitButton = null;
        }

        if (SummaryTableView != null)
        {
            SummaryTableView.Dispose();
            SummaryTableView = null;
        }
    }
    private const float STICKY_BUTTON_HEIGHT = 70f;
    #endregion

    #region Data Members

    private string _leftButtonImageName;

    #endregion

    #region Properties

    /// <summary>
    /// Overrides the base controller's ShowCartIcon with false for this screen.
    /// </summary>
    protected override bool ShowCartIcon => false;

    public string LeftButtonImageName { set => _leftButtonImageName = value; }

    #region TableView

    public override UIKit.UITableView TableView
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => SummaryTableView;
    }

    #endregion

    #region ViewModelMappings

    /// <summary>
    /// Four cell kinds for the summary. Any other item type is shown by the cell named after it.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            // Built fresh on each read, with one cell class for each view model type.
            return new[]
            {
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.WaterTestSummaryHeaderCellViewModel, WaterTestSummaryHeaderTableViewCell>(),
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.WaterTestSummaryCellViewModel, WaterTestSummaryTableViewCell>(),
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.PlainTextCellViewModel, Ralmevik.iOS.Views.Cells.PlainTextTableViewCell>(),
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.ErrorCellViewModel, Ralmevik.iOS.Reusable.ErrorTableViewCell>()
            };
        }
    }

    #endregion

    #endregion

    #region Life Cycles

    #region ViewDidLoad

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void ViewDidLoad()
    {
        // Base setup runs first, and the outlets are connected by then.
        base.ViewDidLoad();

        // The base list controller makes the table the whole view, so the submit button is shown
        // below the rows, as the table's footer.
        ButtonContainerView.AddSubview(SubmitButton);
        // UIKit sizes the footer from the container's frame height, so the designer height decides
        // the room left for the button.
        TableView.TableFooterView = ButtonContainerView;
    }

    #endregion

    #region ApplyBindings

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        var set = this.CreateBindingSet<WaterTestSummaryViewController, WaterTestSummaryViewModel>();
        // Tapping runs AnchorButtonCommand; MvvmCross also ties the button's enabled state to
        // whether the command can execute.
        set.Bind(SubmitButton).To(vm => vm.AnchorButtonCommand);
        // The title follows AnchorButtonTitle, so a title set in the designer is replaced once the
        // binding applies.
        set.Bind(SubmitButton).For("Title").To(vm => vm.AnchorButtonTitle);
        set.Apply();
    }  

    #endregion

    #endregion

    #region Events

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnClick(object sender, EventArgs e)
    {
        // Publishes a SelectedTabMessage carrying index 0 before leaving, so subscribers can
        // select the first tab as the tab bar comes back.
        Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new SelectedTabMessage(this, 0));
        GoToTabBar();
    }

    #endregion
}
