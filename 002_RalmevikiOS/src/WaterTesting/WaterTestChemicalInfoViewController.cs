/*
 * Shows information about one chemical for WaterTestChemicalInfoViewModel as a list in the base
 * controller's table. ViewModelMappings pairs text rows with TitleTextTableViewCell and the range
 * graph row with WaterTestSummaryTableViewCell.
 */
using Foundation;
using UIKit;
using System.Collections.Generic;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.View;
using Ralmevik.iOS.Reusable;
using Ralmevik.iOS.Tools.Helpers;
using MvvmCross.Platforms.Ios.Presenters.Attributes;

namespace Ralmevik.iOS.WaterTesting;

/// <summary>
/// MvvmCross presents it as a child view, pushed onto the current navigation stack.
/// </summary>
[MvxChildPresentation]
public class WaterTestChemicalInfoViewController : Ralmevik.iOS.View.Base.BaseListViewController<WaterTestChemicalInfoViewModel>
{
    #region Constructors

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public WaterTestChemicalInfoViewController() : base()
    {
    }

    /// <summary>
    /// Only calls the base, so all view setup for this screen comes from the base controller.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
    }

    #endregion

    #region Overridden Properties

    #region ViewModelMappings

    /// <summary>
    /// The chemical's text rows and its range graph; the header is shown by the cell named after
    /// it.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return new[]
            {
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.TitleTextCellViewModel, Ralmevik.iOS.Views.Cells.TitleTextTableViewCell>(),
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.WaterTestSummaryCellViewModel, WaterTestSummaryTableViewCell>()
            };
        }
    }

    #endregion

    #endregion
}
