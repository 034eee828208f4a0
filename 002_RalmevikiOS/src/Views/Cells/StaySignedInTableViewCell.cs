#region

using System.Runtime.CompilerServices;
using Foundation;
using Ralmevik.Core.ViewModels.Base;
using Ralmevik.Core.ViewModels.Cells.Profile;
using Ralmevik.iOS.Lang;
using Ralmevik.iOS.Services;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using ObjCRuntime;
using UIKit;

#endregion

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(StaySignedInTableViewCell))]
public class StaySignedInTableViewCell : BaseTableViewCell
{
    #region Construction

    [MethodImpl(MethodImplOptions.NoInlining)]
    static StaySignedInTableViewCell()
    {
        Nib = UINib.FromName(nameof(StaySignedInTableViewCell), NSBundle.MainBundle);
    }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void ApplyBindings()
    {
        // The switch runs one command when it is turned on and another when it is turned off. Its
        // On state follows Value.
        this
            .CreateInlineBinding(StaySignedInLabel, label => label.Text, viewModel => viewModel.StaySignedInLabel)
            .CreateInlineBinding(StaySignedInSwitch, view => view.CommandOn, viewModel => viewModel.ChangeValuePositiveCommand)
            .CreateInlineBinding(StaySignedInSwitch, view => view.CommandOff, viewModel => viewModel.ChangeValueNegativeCommand)
            .CreateInlineBinding(StaySignedInSwitch, view => view.On, viewModel => viewModel.Value)
            .Apply();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Setup()
    {
        // UI automation uses this identifier to find the cell.
        AccessibilityIdentifier = "stayLoggedInTableCell";
    }

    #endregion

    #region Properties

    [Outlet]
    UILabel StaySignedInLabel { get; set; }

    [Outlet]
    UISwitch StaySignedInSwitch { get; set; }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReleaseDesignerOutlets()
    {
    }

    #endregion
}
