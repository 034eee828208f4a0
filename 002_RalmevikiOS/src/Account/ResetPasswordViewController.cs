using System.Collections.Generic;
using CoreGraphics;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using static Ralmevik.iOS.Constants.Character;

namespace Ralmevik.iOS.Account;

public class ResetPasswordViewController : BaseListViewController<ResetPasswordViewModel>
{
    public ResetPasswordViewController() { }

    /// <summary>
    /// Only header and form cells are mapped, so any other model type in the list has no matching
    /// cell.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings => new ICellMapping[]
    {
        new CellMapping<HeaderCell, HeaderCellModel>(),
        new CellMapping<FormCell, FormCellModel>(),
    };
}
