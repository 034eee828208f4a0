/*
 * Password-recovery screen built from list rows of text entries, buttons and plain text. It adds
 * no bindings of its own; rows, selection and reloads come from the base list controller. The
 * window tint is white while the screen is visible and goes back to the primary color in
 * ViewWillDisappear.
 */
using System.Collections.Generic;
using CoreGraphics;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using static Ralmevik.iOS.Constants.Character;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.iOS.Account;

public class ForgotPasswordViewController : BaseListViewController<ForgotPasswordViewModel>
{
    public ForgotPasswordViewController() { }

    /// <summary>
    /// Each model type may appear only once; the three model types here each map to their own cell.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings => new ICellMapping[]
    {
        new CellMapping<Core.ViewModels.Cells.EntryCellViewModel, Views.Cells.EntryTableViewCell>(),
        new CellMapping<Core.ViewModels.Cells.ButtonCellViewModel, Views.Cells.ButtonTableViewCell>(),
        new CellMapping<Core.ViewModels.Cells.PlainTextCellViewModel, Views.Cells.PlainTextTableViewCell>(),
    };

    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);

        // Affects every view in the window that inherits its tint.
        Platform.GetCurrentUIWindow().TintColor = MvvmCross.Plugin.Color.Platforms.Ios.MvxColorExtensions.ToNativeColor(Colors.White);
    }

    public override void ViewWillDisappear(bool animated)
    {
        base.ViewWillDisappear(animated);

        Platform.GetCurrentUIWindow().TintColor = Constant.RalmevikGeorgianOne;

    }
}
