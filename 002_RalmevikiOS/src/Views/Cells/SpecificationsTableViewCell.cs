/*
 * Shows a product's specification list as a table nested inside a table cell. ApplyBindings binds
 * the view model's ListItems to Options. Each new list builds a fresh MvxSimpleTableViewSource
 * that uses SpecificationTableViewCell rows, then reloads and lays out the inner table. The
 * resulting content height is copied into the height constraint, so the inner table is as tall as
 * all its rows.
 */
#region

using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Foundation;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using ObjCRuntime;
using UIKit;

#endregion

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(SpecificationsTableViewCell))]
public class SpecificationsTableViewCell : BaseTableViewCell
{
    public static readonly UINib Nib;

    #region Construction

    [MethodImpl(MethodImplOptions.NoInlining)]
    static SpecificationsTableViewCell()
    {
        Nib = UINib.FromName(nameof(SpecificationsTableViewCell), NSBundle.MainBundle);
    }

    #endregion

    #region Properties

    [Outlet]
    UIView ContainerView { get; set; }

    [Outlet]
    DynamicHeightTableView TableView { get; set; }

    [Outlet]
    NSLayoutConstraint TableViewHeight { get; set; }

    #endregion

    #region Public Properties

    public IEnumerable<BaseCellViewModel> Options
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Every set replaces the whole source rather than updating its items. The reuse
            // identifier string matches the row cell's class name.
            TableView.Source = new MvxSimpleTableViewSource(TableView, typeof(SpecificationTableViewCell), "SpecificationTableViewCell")
            {
                ItemsSource = value
            };
            TableView.ReloadData();
            // LayoutIfNeeded forces layout so ContentSize reflects the reloaded rows; read before
            // that, it could still hold the old height. For example, five rows of 44 pt give a
            // constraint constant of 220.
            TableView.LayoutIfNeeded();
            TableViewHeight.Constant = TableView.ContentSize.Height;
        }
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
        // The rows of the specifications are the cell view model's own list.
        var set = this.CreateBindingSet<SpecificationsTableViewCell, SpecificationsCellViewModel>();
        // Options has only a setter and is bound by its name.
        set.Bind(this).For(nameof(Options)).To(vm => vm.ListItems);
        set.Apply();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReleaseDesignerOutlets()
    {
    }

    #endregion
}
