/*
 * Shows a profile tile that offers sign-in and account creation, with a message label and two
 * rounded buttons. The static constructor loads the nib. Setup gives the whole cell a fixed
 * accessibility identifier. ApplyBindings builds one inline chain, applied at the end. The chain
 * binds the header, message and create-account texts, the join button's accessibility identifier,
 * and both buttons' touch-up-inside events to the view model's commands.
 */
#region

using System.Runtime.CompilerServices;
using Foundation;
using Ralmevik.Core.ViewModels.Base;
using Ralmevik.Core.ViewModels.Cells.Profile;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Lang;
using Ralmevik.iOS.Services;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using ObjCRuntime;
using UIKit;

#endregion

namespace Ralmevik.iOS.Views.Cells;

[Register("SignInJoinTableViewCell")]
public class SignInJoinTableViewCell : BaseTableViewCell
{
    #region Construction

    [MethodImpl(MethodImplOptions.NoInlining)]
    static SignInJoinTableViewCell()
    {
        // This class declares no Nib field, so the assignment writes a static reached through the
        // base type.
        Nib = UINib.FromName(nameof(SignInJoinTableViewCell), NSBundle.MainBundle);
    }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Setup()
    {
        // A fixed identifier lets accessibility queries find this cell.
        AccessibilityIdentifier = "signInJoinTileTableCell";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void ApplyBindings()
    {
        this
            .CreateInlineBinding(SignInButton, button => button.Text, viewModel => viewModel.Header)
            .CreateInlineBinding(Message, button => button.Text, viewModel => viewModel.Message)
            .CreateInlineBinding(JoinFreeButton, button => button.Text, viewModel => viewModel.CreateAccountText)
            .CreateInlineBinding(JoinFreeButton, label => label.AccessibilityIdentifier, viewModel => viewModel.CreateAccountTextAccessibilityIdentifier)
            .CreateInlineBinding(SignInButton.TouchUpInside(), button => button.SignOutCommand, viewModel => viewModel.SignInCommand)
            .CreateInlineBinding(JoinFreeButton.TouchUpInside(), button => button.CreateOrgCommand, viewModel => viewModel.RegisterCommand)
            .Apply();
    }

    #endregion

    #region Properties

    [Outlet]
    UIView Container { get; set; }

    [Outlet]
    RoundedCornerButton JoinFreeButton { get; set; }

    [Outlet]
    UILabel Message { get; set; }

    [Outlet]
    RoundedCornerButton SignInButton { get; set; }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReleaseDesignerOutlets()
    {
    }

    #endregion
}
