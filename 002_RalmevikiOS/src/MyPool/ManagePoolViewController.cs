/*
 * Shows the pool-management list for ManagePoolViewModel in a table laid out in the designer file.
 * The base expansion list controller gets its table from the TableView override, which returns the
 * MyPoolTableView outlet. It gets its cell choice from ViewModelMappings, which pairs three item
 * view model types with three cell classes. The lifecycle overrides only pass through to the base
 * controller, and ReleaseDesignerOutlets disposes and clears the two outlets.
 */
using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.iOS.Tools.Helpers;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;
using Ralmevik.iOS.Reusable;

namespace Ralmevik.iOS.MyPool;

/// <summary>
/// Registers the class with the Objective-C runtime under this name, so designer files can refer to
/// it.
/// </summary>
[Register("ManagePoolViewController")]
public class ManagePoolViewController : Ralmevik.iOS.Views.Base.BaseExpansionListViewController<ManagePoolViewModel>
{
    #region Outlets

    /// <summary>
    /// Set from the designer file; TableView returns it, so the base controller gets null until it
    /// is connected.
    /// </summary>
    [Outlet]
    UIKit.UITableView MyPoolTableView { get; set; }

    [Outlet]
    UIKit.UIView VideoContainerView { get; set; }

    #endregion

    #region Disposal

    /// <summary>
    /// Disposes each outlet that is set and then nulls it, so a repeated call skips outlets already
    /// released.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ReleaseDesignerOutlets()
    {
        if (MyPoolTableView != null)
        {
            MyPoolTableView.Dispose();
            MyPoolTableView = null;
        }

        if (VideoContainerView != null)
        {
            VideoContainerView.Dispose();
            VideoContainerView = null;
        }
    }

    #endregion

    #region Data Members

    #endregion

    #region Overridden Properties

    #region TableView

    public override UITableView TableView
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => MyPoolTableView;
    }

    #endregion

    #region ViewModelMappings

    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            // A new array on each read, with one cell class for each view model type.
            return new[]
            {
                ViewModelMapping.Create<MoreItemViewModel, MoreCell>(),
                ViewModelMapping.Create<MyPoolItemViewModel, MyPoolCell>(),
                ViewModelMapping.Create<MyPoolItemStrataViewModel, PoolsStrataCell>()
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
        base.ViewDidLoad();
    }

    #endregion

    #region OnViewWillAppear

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
