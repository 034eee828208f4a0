/*
 * Lists shipping methods in a DynamicHeightTableView embedded inside one table cell. Setup passes
 * the cell's tooltip service to the inner table. ApplyBindings creates a
 * PolymorphicTableViewSource and feeds it the view model's list items and selection command. It
 * also forwards RoundBottom so the root view's lower corners are rounded. A second, chained
 * binding sets the inner table's maximum content size from RefreshShippingMethodsOnLoad, and binds
 * ItemsSource to ShippingMethods after converting that observable collection to an array.
 */
#region

using System.Runtime.CompilerServices;
using Foundation;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.MvxConverters;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.DataSources;
using Ralmevik.Core.ViewModels.Cells.Checkout;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Services;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using UIKit;
using ShippingMethodsOptionsCellViewModel = Ralmevik.Core.ViewModels.Cells.ShippingMethodCellViewModel;

#endregion

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(ShippingMethodsTableViewCell))]
public partial class ShippingMethodsTableViewCell : BaseTableViewCell
{
    #region Construction

    /// <summary>
    /// Loaded once for the type from the nib named after the class, in the main bundle.
    /// </summary>
    public static readonly UINib Nib;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static ShippingMethodsTableViewCell()
    {
        Nib = UINib.FromName(nameof(ShippingMethodsTableViewCell), NSBundle.MainBundle);
    }

    #endregion

    #region Properties

    [Outlet]
    UIView RootView { get; set; }

    [Outlet]
    DynamicHeightTableView ShippingMethodsTableView { get; set; }

    #endregion

    #region Public Properties

    /// <summary>
    /// This property is write-only and stores nothing. Each bound value goes straight to
    /// RootView.RoundBottom.
    /// </summary>
    public int RoundBottom
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        set => RootView.RoundBottom(value);
    }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Setup()
    {
        AddTopBorder = false;
        // The inner table receives the same tooltip service instance that this cell holds.
        ShippingMethodsTableView.TooltipService = TooltipService;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void ApplyBindings()
    {
        // The inner list shows one row per shipping method (each by the cell named after its
        // view model); a tap on a row selects that method.
        var source = new PolymorphicTableViewSource(ShippingMethodsTableView, null);
        ShippingMethodsTableView.Source = source;
        var set = this.CreateBindingSet<ShippingMethodsTableViewCell, ShippingMethodsCellViewModel>();
        set.Bind(source).For(v => v.ItemsSource).To(vm => vm.ListItems);
        set.Bind(source).For(v => v.SelectionChangedCommand).To(vm => vm.ItemSelectedCommand);
        // RoundBottom is bound by its name because the property has only a setter.
        set.Bind(this).For(nameof(RoundBottom)).To(vm => vm.RoundBottom);
        set.Apply();

        // The state lambda picks the maximum content size. RefreshShippingMethodsOnLoad true gives
        // ContentSizeMax 94, and false gives 800.
        this
            .CreateInlineBinding(ShippingMethodsTableView, view => view.ContentSizeMax, vm => vm.RefreshShippingMethodsOnLoad, state => state ? 94 : 800)
            .For(v => v.ItemsSource)
            .To<ShippingMethodsCellViewModel>(vm => vm.ShippingMethods)
            .WithConversion<ObservableCollectionToArrayValueConverter<ShippingMethodsOptionsCellViewModel>>()
            .Apply();
    }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReleaseDesignerOutlets()
    {
    }

    #endregion
}
