using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.ViewModels.Debug;
using Ralmevik.iOS.Tools.Helpers;
using UIKit;

namespace Ralmevik.iOS.Contact;

/// <summary>
/// Lists environments for the debug screen, one selectable text cell per item.
/// </summary>
public class EnvironmentListViewController : Ralmevik.iOS.View.Base.BaseListViewController<EnvironmentListViewModel>
{
    #region Properties

    #region ViewModelMappings

    /// <summary>
    /// The cell lives in the Cells namespace, so the full name is needed.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return new[]
            {
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.SelectedPlainTextCellViewModel, Ralmevik.iOS.Views.Cells.SelectedPlainTextTableViewCell>()
            };
        }
    }

    #endregion

    #endregion

    #region Life Cycles

    #region Constructors

    /// <summary>
    /// No outlet overrides, so the base controller supplies the table.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public EnvironmentListViewController() : base()
    {
    }

    #region ViewDidLoad

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
    }

    #endregion

    #endregion

    #endregion
}
