using Foundation;
using UIKit;
using System.Collections.Generic;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.View;
using Ralmevik.iOS.Tools.Helpers;
using MvvmCross.Platforms.Ios.Presenters.Attributes;

namespace Ralmevik.iOS.WaterTesting;

/// <summary>
/// Pushed as a child. Its rows are text entry fields.
/// </summary>
[MvxChildPresentation]
public class WaterTestingCreatePoolProfileViewController : Ralmevik.iOS.View.Base.BaseListViewController<WaterTestingCreatePoolProfileViewModel>
{
    #region Constructors

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public WaterTestingCreatePoolProfileViewController() : base()
    {
    }

    #endregion

    #region Overridden Properties

    #region ViewModelMappings

    /// <summary>
    /// No mapping of its own: every row (the entries of several kinds among them) is shown by the
    /// cell named after its view model, which a mapping of the entry base type would hide.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return System.Array.Empty<ICellMapping>();
        }
    }

    #endregion

    #endregion
}
