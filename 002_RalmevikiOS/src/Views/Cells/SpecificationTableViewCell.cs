#region

using System.Runtime.CompilerServices;
using Foundation;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using ObjCRuntime;
using UIKit;

#endregion

namespace Ralmevik.iOS.Views.Cells;

/// <summary>
/// One name and value row of a product's specifications. Top and bottom borders are turned off.
/// </summary>
[Register(nameof(SpecificationTableViewCell))]
public class SpecificationTableViewCell : BaseTableViewCell
{
    #region Construction

    [MethodImpl(MethodImplOptions.NoInlining)]
    static SpecificationTableViewCell()
    {
        Nib = UINib.FromName(nameof(SpecificationTableViewCell), NSBundle.MainBundle);
    }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Setup()
    {
        AddBottomBorder = false;
        AddTopBorder = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void ApplyBindings()
    {
        this
            .CreateInlineBinding(SeparatorView, view => view.Hidden, viewModel => viewModel.HideSeparator)
            .CreateInlineBinding(Title, view => view.Text, viewModel => viewModel.PropertyName)
            .CreateInlineBinding(Value, view => view.Text, viewModel => viewModel.PropertyValue)
            .Apply();
    }

    #endregion

    #region Properties

    [Outlet]
    UIView SeparatorView { get; set; }

    [Outlet]
    UILabel Title { get; set; }

    [Outlet]
    UILabel Value { get; set; }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReleaseDesignerOutlets()
    {
    }

    #endregion
}
