using Foundation;
using System.Collections.Generic;
using Ralmevik.Core.Services;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.View;
using Ralmevik.iOS.Reusable;
using Ralmevik.iOS.Tools.Extensions;
using MvvmCross;
using MvvmCross.ViewModels;
using UIKit;
using Ralmevik .iOS .Tools .Helpers;
using MvvmCross.Platforms.Ios.Presenters.Attributes;

namespace Ralmevik.iOS.WaterTesting;

/// <summary>
/// Pushed as a child. The login form is built only from text entry rows.
/// </summary>
[MvxChildPresentation]
public class WaterTestLoginViewController : Ralmevik.iOS.View.Base.BaseListViewController<WaterTestLoginViewModel>
{
    #region Constructors

    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    public WaterTestLoginViewController() : base()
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
        [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
        get
        {
            return System.Array.Empty<ICellMapping>();
        }
    }

    #endregion

    #endregion
}
