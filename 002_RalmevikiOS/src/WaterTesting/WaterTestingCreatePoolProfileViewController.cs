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
    /// The text entry cell lives in the InputText namespace, so the full name is needed.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
