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
    /// The text entry cell lives in the InputText namespace, so the full name is needed.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
        get
        {
            return new[]
            {
                ViewModelMapping.Create<TextEntryCTAViewModel, Ralmevik.iOS.InputText.TextEntryCTACell>()
            };
        }
    }

    #endregion

    #endregion
}
