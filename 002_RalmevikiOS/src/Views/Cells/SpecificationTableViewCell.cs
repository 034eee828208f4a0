/*
 * Shows one specification row, with a title label and a value label bound to a
 * SpecificationCellViewModel. The nib is loaded once in the static constructor.
 * SpecificationsTableViewCell uses this class as the row cell of its inner table.
 */
#region

using System.Runtime.CompilerServices;
using Foundation;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using ObjCRuntime;
using UIKit;

#endregion

namespace Ralmevik.iOS.Views.Cells;

/// <summary>
/// One name and value row of a product's specifications.
/// </summary>
[Register(nameof(SpecificationTableViewCell))]
public class SpecificationTableViewCell : BaseTableViewCell
{
    /// <summary>
    /// Shared by every instance and loaded from the nib named after the class in the main bundle.
    /// </summary>
    public static readonly UINib Nib;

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
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void ApplyBindings()
    {
        // The Title and Value labels take the view model's properties of the same names, with no
        // converters.
        var set = this.CreateBindingSet<SpecificationTableViewCell, SpecificationCellViewModel>();
        set.Bind(Title).To(viewModel => viewModel.Title);
        set.Bind(Value).To(viewModel => viewModel.Value);
        set.Apply();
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
