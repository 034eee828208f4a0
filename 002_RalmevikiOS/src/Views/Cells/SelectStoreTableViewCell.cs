#region

using System.Runtime.CompilerServices;
using Foundation;
using Ralmevik.Core.MvxConverters;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.iOS.Views.Base;
using ObjCRuntime;
using UIKit;

#endregion

namespace Ralmevik.iOS.Views.Cells;

/// <summary>
/// A row in the store picker. It shows a store's address and distance, and whether it is selected
/// and whether it is the user's own store.
/// </summary>
[Register(nameof(SelectStoreTableViewCell))]
public class SelectStoreTableViewCell : BaseMyStoreTableViewCell<SelectStoreCellViewModel>
{
    #region Construction

    [MethodImpl(MethodImplOptions.NoInlining)]
    static SelectStoreTableViewCell()
    {
    }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void ApplyBindings()
    {
        // Binds the name, address lines, radio image, distance and "my store" badge. The badge
        // container is hidden when IsMyStore is false, because of the inverse converter.
        this
            .CreateInlineBinding(StoreName, label => label.Text, vm => vm.Name)
            .CreateInlineBinding(Address2Label, label => label.AttributedText, vm => vm.CityStateZip)
            .CreateInlineBinding(Street1Label, label => label.Text, vm => vm.AddressLine1)
            .CreateBinding(SelectedRadioImageView).For(targ => targ.Image)
            .To<SelectStoreCellViewModel>(vm => vm.IsSelectedRadioImage)
            .WithConversion<BaseValueConverter>()
            .CreateInlineBinding(MyStoreContainerView, view => view.Hidden, vm => vm.IsMyStore, InverseBoolValueConverter.Instance)
            .CreateInlineBinding(DistanceLabel, label => label.AttributedText, vm => vm.DistanceString)
            .Apply();
    }

    #endregion

    #region Properties

    [Outlet]
    UILabel Address2Label { get; set; }

    [Outlet]
    UILabel DistanceLabel { get; set; }

    [Outlet]
    UIView MyStoreContainerView { get; set; }

    [Outlet]
    UIImageView SelectedRadioImageView { get; set; }

    [Outlet]
    UILabel StoreName { get; set; }

    [Outlet]
    UILabel Street1Label { get; set; }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReleaseDesignerOutlets()
    {
    }

    #endregion
}
