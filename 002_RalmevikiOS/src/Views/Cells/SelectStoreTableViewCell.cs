/*
 * Shows one selectable store row with its name, two address lines, distance, a radio image and a
 * "my store" badge, all filled from a SelectStoreCellViewModel through MvvmCross bindings. The
 * labels and views are outlets wired from the interface file. ApplyBindings, an override of the
 * generic base cell, connects them once, and from then on the bindings keep the views in step with
 * the view model.
 */
#region

using System.Runtime.CompilerServices;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.iOS.Views.Base;
using ObjCRuntime;
using UIKit;

#endregion

namespace Ralmevik.iOS.Views.Cells;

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
        // container is hidden when IsMyStore is false.
        var set = this.CreateBindingSet<SelectStoreTableViewCell, SelectStoreCellViewModel>();
        set.Bind(StoreName).To(vm => vm.StoreName);
        set.Bind(Address2Label).To(vm => vm.AddressLine2);
        // Street1Label takes AddressLine1 and Address2Label takes AddressLine2, so the outlet
        // names do not line up with the property names.
        set.Bind(Street1Label).To(vm => vm.AddressLine1);
        // The view model gives the radio image as a string, and StringToImageConvertor turns it
        // into the UIImage that the Image property needs.
        set.Bind(SelectedRadioImageView).For(targ => targ.Image).To(vm => vm.RadioButtonImage).WithConversion<StringToImageConvertor>();
        set.Bind(MyStoreContainerView).For(view => view.BindVisible()).To(vm => vm.IsMyStore);
        set.Bind(DistanceLabel).To(vm => vm.DistanceInMiles);
        set.Apply();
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
