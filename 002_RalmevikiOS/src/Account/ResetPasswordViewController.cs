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
    /// The password rows and the requirement row are mapped; the button row is shown by the cell
    /// named after its view model.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings => new ICellMapping[]
    {
        new CellMapping<Core.ViewModels.Cells.PasswordRequirementCellViewModel, Views.Cells.PasswordRequirementTableViewCell>(),
        new CellMapping<Core.ViewModels.Cells.PasswordEntryCellViewModel, Views.Cells.PasswordEntryTableViewCell>(),
    };
}
