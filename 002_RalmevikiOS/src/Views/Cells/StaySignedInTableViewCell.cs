/*
 * Shows a profile row with a label and a switch for staying signed in. Its static constructor
 * loads no nib. ApplyBindings sets the label text from StaySignedIn and binds the switch two-way
 * to IsStaySignedIn, so the user's toggle is written back into the view model. Setup gives the
 * cell a fixed accessibility identifier.
 */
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
using MvvmCross.Binding.BindingContext;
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
    }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void ApplyBindings()
    {
        // The switch's On state follows IsStaySignedIn both ways.
        var set = this.CreateBindingSet<StaySignedInTableViewCell, Ralmevik.Core.ViewModels.Cells.StaySignedInCellViewModel>();
        // StaySignedIn supplies the label's text, while IsStaySignedIn holds the on/off flag bound
        // below.
        set.Bind(StaySignedInLabel).For(label => label.Text).To(viewModel => viewModel.StaySignedIn);
        set.Bind(StaySignedInSwitch).For(view => view.On).To(viewModel => viewModel.IsStaySignedIn).TwoWay();
        set.Apply();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Setup()
    {
        // A fixed identifier lets accessibility queries find this cell.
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
