/*
 * Lists pool profiles for PoolProfileListViewModel in the designer-made PoolProfilesTableView,
 * which TableView hands to the base list controller. ViewModelMappings has one pair, so each
 * PoolProfileListCellViewModel row becomes a PoolProfilesTableViewCell. The appear and disappear
 * overrides only call the base, and ReleaseDesignerOutlets disposes and clears the one outlet.
 */
using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Views.Cells;
using Ralmevik.iOS.Tools.Helpers;
using UIKit;
using Ralmevik.iOS.Reusable;
using MvvmCross.Platforms.Ios.Presenters.Attributes;

namespace Ralmevik.iOS.MyPool;

/// <summary>
/// The registered name lets the designer file create this class and connect its outlet.
/// </summary>
[Register("PoolProfileListViewController")]
public class PoolProfileListViewController : Ralmevik.iOS.View.Base.BaseListViewController<PoolProfileListViewModel>
{
    #region Outlets

    [Outlet]
    UIKit.UITableView PoolProfilesTableView { get; set; }

    #endregion

    #region Disposal

    /// <summary>
    /// Disposes the table outlet if it is set and nulls it, so TableView returns null afterwards.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ReleaseDesignerOutlets()
    {
        if (PoolProfilesTableView != null)
        {
            PoolProfilesTableView.Dispose();
            PoolProfilesTableView = null;
        }
    }

    #endregion

    #region Data Members

    #endregion

    #region Overridden Properties

    #region TableView

    /// <summary>
    /// Returning the outlet points the base controller at the designer-made table.
    /// </summary>
    public override UITableView TableView
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => PoolProfilesTableView;
    }

    #endregion

    #region ViewModelMappings

    /// <summary>
    /// Each pool profile row is shown in a PoolProfilesTableViewCell.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return new[]
            {
                ViewModelMapping.Create<PoolProfileListCellViewModel, PoolProfilesTableViewCell>()
            };
        }
    }

    #endregion

    #endregion

    #region Life Cycles

    #region OnViewWillAppear

    /// <summary>
    /// Only forwards to the base, which keeps its appear and disappear handling for this screen.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);
    }

    #endregion

    #region ViewWillDisappear

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void ViewWillDisappear(bool animated)
    {
        base.ViewWillDisappear(animated);
    }

    #endregion

    #endregion 
}
