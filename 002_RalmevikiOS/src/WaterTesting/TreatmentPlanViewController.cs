using Foundation;
using UIKit;
using System.Collections.Generic;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.Entities;
using Ralmevik.iOS.Tools.Helpers;
using MvvmCross.Platforms.Ios.Presenters.Attributes;

namespace Ralmevik.iOS.WaterTesting;

/// <summary>
/// Presented modally inside its own navigation controller, which is the one OnClick dismisses.
/// </summary>
[MvxModalPresentation(WrapInNavigationController = true)]
public class TreatmentPlanViewController : Ralmevik.iOS.View.Base.BaseListViewController<TreatmentPlanViewModel>
{
    #region Constructors

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public TreatmentPlanViewController() : base()
    {
    }

    #endregion

    #region Overridden Properties

    #region TableView

    #endregion

    #region ViewModelMappings

    /// <summary>
    /// Treatment steps, the PDF row and the empty states; any other item type is shown by the cell
    /// named after it.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return new[]
            {
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.TreatmentCellViewModel, Ralmevik.iOS.Views.Cells.TreatmentStepTableViewCell>(),
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.TreatmentPlanPdfCellViewModel, Ralmevik.iOS.Views.Cells.TreatmentPlanPdfTableViewCell>(),
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.TreatmentPlanEmptyStateViewModel, Ralmevik.iOS.Views.Cells.TreatmentPlanEmptyStateCell>()
            };
        }
    }

    #endregion

    #endregion

    #region Life Cycles

    #region ViewWillAppear

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);
        // The base controller resets the left bar button on every appearance. Close runs the view
        // model's close (as Android's back does), which closes the modals through the presenter.
        NavigationItem.SetLeftBarButtonItem(new UIBarButtonItem(UIBarButtonSystemItem.Close, (s, e) => ViewModel.CloseCommand.Execute(null)), false);
    }

    #endregion

    #endregion

    #region Events

    #region OnClick

    /// <summary>
    /// Dismisses the modal through NavigationController, which relies on the
    /// WrapInNavigationController presentation.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnClick(object sender, System.EventArgs e)
    {
        NavigationController.DismissViewController(true, () =>
        {
        });
    }

    #endregion

    #endregion

}
