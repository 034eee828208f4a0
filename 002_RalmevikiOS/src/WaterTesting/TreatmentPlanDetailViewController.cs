/*
 * Shows one treatment step for TreatmentPlanDetailViewModel as a list in the base controller's
 * table, since no TableView override is given. ViewModelMappings assigns cells to the step's
 * detail rows and to its alternate products.
 */
using Foundation;
using UIKit;
using System.Collections.Generic;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.View;
using Ralmevik.iOS.Tools.Helpers;

namespace Ralmevik.iOS.WaterTesting;

/// <summary>
/// Inherits list setup, bindings and lifecycle from the base list controller, typed to its view
/// model.
/// </summary>
public class TreatmentPlanDetailViewController : Ralmevik.iOS.View.Base.BaseListViewController<TreatmentPlanDetailViewModel>
{
    #region Constructors

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public TreatmentPlanDetailViewController() : base()
    {
    }

    #endregion

    #region Overridden Properties

    #region TableView

    #endregion

    #region ViewModelMappings

    /// <summary>
    /// The step's details and its alternate products; the header and the help row are shown by
    /// the cells named after them.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            // Built fresh on each read; each view model type appears once, so each row type has a
            // single cell.
            return new[]
            {
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.TreatmentDetailCellViewModel, Ralmevik.iOS.Views.Cells.TreatmentDetailTableViewCell>(),
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.AlternateProductCellViewModel, Ralmevik.iOS.Views.Cells.AlternateProductTableViewCell>()
            };
        }
    }

    #endregion

    #endregion
}
