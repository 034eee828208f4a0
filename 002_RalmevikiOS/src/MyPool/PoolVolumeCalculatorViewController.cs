/*
 * Shows the pool volume calculator for PoolVolumeCalculatorViewModel as a list whose table the
 * base list controller supplies, since no TableView override or outlet is declared.
 * ViewModelMappings names a cell only for the pool shape choice, and the appear and disappear
 * overrides just call the base.
 */
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.iOS.Reusable;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;

namespace Ralmevik.iOS.MyPool;

/// <summary>
/// MvvmCross presents it as a child view, pushed onto the current navigation stack.
/// </summary>
[MvxChildPresentation]
public class PoolVolumeCalculatorViewController : Ralmevik.iOS.View.Base.BaseListViewController<PoolVolumeCalculatorViewModel>
{
    #region Constructors

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PoolVolumeCalculatorViewController() : base()
    {
    }

    #endregion

    #region Overridden Properties

    #region ViewModelMappings

    /// <summary>
    /// The pool shape choice is laid out by the pool type cell, as on Android; the other rows are
    /// shown by the cells named after them.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            // The view model and cell names differ (shape versus type); the pairing itself is what
            // decides the cell.
            return new[]
            {
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.PoolShapeSelectionCellViewModel, Ralmevik.iOS.Views.Cells.PoolTypeSelectionTableViewCell>()
            };
        }
    }

    #endregion

    #endregion


    #region Life Cycles

    #region OnViewWillAppear

    /// <summary>
    /// Passes straight through to the base.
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
