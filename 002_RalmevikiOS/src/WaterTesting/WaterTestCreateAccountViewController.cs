/*
 * Shows the account creation form for WaterTestCreateAccountViewModel in the designer-made
 * AccountTableView, which TableView hands to the base list controller. ViewModelMappings returns
 * an empty list, so no row type gets a cell of its own here. The ViewDidLoad and ApplyBindings
 * overrides only call the base, and ReleaseDesignerOutlets disposes and clears the three outlets.
 */
using Foundation;
using System.Collections.Generic;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.View;
using Ralmevik.iOS.Reusable;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using UIKit;
using MvvmCross.Platforms.Ios.Presenters.Attributes;

namespace Ralmevik.iOS.WaterTesting;

/// <summary>
/// Presented by MvvmCross as a child view; the registered name lets the designer file create the
/// class and connect its outlets.
/// </summary>
[MvxChildPresentation]
[Register( "WaterTestCreateAccountViewController" )]
public class WaterTestCreateAccountViewController : Ralmevik.iOS.View.Base.BaseListViewController<WaterTestCreateAccountViewModel>
{
    #region Outlets

    /// <summary>
    /// The only outlet this class reads, through TableView.
    /// </summary>
    [Outlet]
    UIKit.UITableView AccountTableView { get; set; }

    [Outlet]
    UIKit.UIView ButtonContainerView { get; set; }

    [Outlet]
    UIKit.UIButton SubmitButton { get; set; }

    #endregion

    #region Disposal

    /// <summary>
    /// Each outlet is disposed only if it is set and is then nulled, so a second call disposes
    /// nothing twice.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    private void ReleaseDesignerOutlets()
    {
        if ( AccountTableView != null )
        {
            AccountTableView.Dispose();
            AccountTableView = null;
        }

        if ( ButtonContainerView != null )
        {
            ButtonContainerView.Dispose();
            ButtonContainerView = null;
        }

        if ( SubmitButton != null )
        {
            SubmitButton.Dispose();
            SubmitButton = null;
        }
    }

    #endregion

    #region Data Members


    #endregion

    #region Overridden Properties

    #region TableView

    public override UIKit.UITableView TableView
    {
        [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
        get => AccountTableView;
    }

    #endregion

    #region ViewModelMappings

    /// <summary>
    /// No mapping of its own: every row (the entries of several kinds among them) is shown by the
    /// cell named after its view model, which a mapping of the entry base type would hide.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
        get
        {
            // Array.Empty gives a shared empty array, so reading the property allocates nothing.
            return System.Array.Empty<ICellMapping>();
        }
    }

    #endregion

    #endregion

    #region Life Cycles

    #region ViewDidLoad

    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
    }

    #endregion

    #region ApplyBindings

    /// <summary>
    /// Adds no bindings to the base controller's.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    protected override void ApplyBindings()
    {
        base.ApplyBindings();
    }

    #endregion

    #endregion

}
