/*
 * Shows the pools tab for MyPoolTabViewModel. MvvmCross places the controller in the tab bar, and
 * the base expansion list controller fills the designer-made MyPoolTableView that TableView
 * returns. ViewModelMappings names the cells for pool items and for the card shown before any
 * water test exists. The lifecycle and binding overrides add nothing to the base behavior, and
 * ReleaseDesignerOutlets disposes and clears both outlets.
 */
using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.iOS.Entities;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Reusable;
using Ralmevik.iOS.Tools.Helpers;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.Platforms.Ios.Views;
using UIKit;

namespace Ralmevik.iOS.MyPool;

/// <summary>
/// MvvmCross shows this controller as a tab with the given name, using the first image name when
/// the tab is not selected and the second when it is.
/// </summary>
[MvxTabPresentation(TabName = "Pools", TabIconName = "ic_my_pool_off", TabSelectedIconName = "ic_my_pool_on")]
[Register("MyPoolTabViewController")]
public class MyPoolTabViewController : Ralmevik.iOS.Views.Base.BaseExpansionListViewController<MyPoolTabViewModel>
{
    #region Outlets

    /// <summary>
    /// Created from the designer file; the base controller reaches it only through TableView.
    /// </summary>
    [Outlet]
    UIKit.UITableView MyPoolTableView { get; set; }

    [Outlet]
    UIKit.UIView VideoContainerView { get; set; }

    #endregion

    #region Disposal

    /// <summary>
    /// Each outlet is disposed only when set and is then nulled, so calling this twice does not
    /// dispose anything a second time.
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

    private bool _showWaterBackground;

    #endregion

    #region Properties
    public bool ShowWaterBackground { set => _showWaterBackground = value; }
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

    /// <summary>
    /// MyPoolItemViewModel and the no-water-test card have cells mapped; other item types are shown
    /// by the cell named after them.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            // Built fresh on each read; adding a pair here is how another item type gets a
            // dedicated cell.
            return new[]
            {
                ViewModelMapping.Create<MyPoolItemViewModel, MyPoolCell>(),
                // The card Core lists while there is no water test yet.
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.HomeNoWaterTestHistoryCellViewModel, Ralmevik.iOS.Home.HomeNoWaterTestTableViewCell>()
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

    #region ApplyBindings

    /// <summary>
    /// Adds no bindings of its own; everything bound on this screen comes from the base controller.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void ApplyBindings()
    {
        base.ApplyBindings();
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
