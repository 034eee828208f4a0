/*
 * Shows a store-locator row with the address, city/state/zip, store number, a make-my-store
 * button, a directions image and a small, non-interactive map centred on the store. Coordinates
 * and Pin are bound from StoreLocationCellViewModel, and their setters store the value in a field
 * and redraw the map through UpdateMap. UpdateMap clears old annotations, sets a 700 by 700 metre
 * region, and installs a delegate for the pin image when Pin is set. It then adds one pin at the
 * coordinates. Setup draws the map once before any binding, so a map is shown before data arrives.
 */
#region

using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using CoreLocation;
using Foundation;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.DTO;
using Ralmevik.iOS.Lang;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using MapKit;
using ObjCRuntime;
using UIKit;

#endregion

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(StoreLocationTableViewCell))]
public class StoreLocationTableViewCell : BaseTableViewCell
{
    #region Fields

    /// <summary>
    /// Backing fields for Coordinates and Pin. UpdateMap reads them through the properties.
    /// </summary>
    Coordinates _coordinates;
    string _pin;

    #endregion

    #region Construction

    /// <summary>
    /// Loaded once for the type from the nib named after the class.
    /// </summary>
    public static readonly UINib Nib;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static StoreLocationTableViewCell()
    {
        Nib = UINib.FromName(nameof(StoreLocationTableViewCell), NSBundle.MainBundle);
    }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Setup()
    {
        // Out: AddBottomBorder = false and AddTopBorder = false; the base cell has no border flags (it draws no borders).
        // Setup draws the map before any coordinates are bound. With null coordinates the map is
        // centred on 0,0.
        UpdateMap();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void ApplyBindings()
    {
        // Out: the inline binding chain (CreateInlineBinding, TouchUpInside(), GetTapGestureRecognizer) exists nowhere and
        // its lambdas name no view-model type; the set below binds the same fields. Out: the BOPIS label (no IsInStore/BopisNotAvailableText).
        // Tapping the directions image runs GetDirectionsCommand; the make-my-store button shows
        // while the store is not the user's own.
        var set = this.CreateBindingSet<StoreLocationTableViewCell, StoreLocationCellViewModel>();
        set.Bind(Address).To(viewModel => viewModel.Address);
        set.Bind(CityStateZip).To(viewModel => viewModel.CityStateZip);
        set.Bind(StoreNumber).To(viewModel => viewModel.StoreNumber);
        set.Bind(MakeMyStoreButton).For(view => view.BindTap()).To(viewModel => viewModel.SetStoreCommand);
        set.Bind(DirectionsButton).For(view => view.BindTap()).To(viewModel => viewModel.GetDirectionsCommand);
        set.Bind(MakeMyStoreButton).For(view => view.BindVisible()).To(vm => vm.MakeMyStoreVisible);
        // Coordinates and Pin are properties of the cell, not outlets, and their setters redraw
        // the map.
        set.Bind(this).For(cell => cell.Coordinates).To(vm => vm.Coordinates);
        set.Bind(this).For(cell => cell.Pin).To(vm => vm.PinImage);
        set.Apply();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void UpdateMap()
    {
        // All existing annotations are removed first, so a reused cell does not keep the pin from
        // an earlier call.
        Map.RemoveAnnotations(Map.Annotations);
        // The region spans 700 m north–south by 700 m east–west around the store and changes with
        // animation. Null coordinates fall back to latitude 0, longitude 0.
        Map.SetRegion(MKCoordinateRegion.FromDistance(new CLLocationCoordinate2D(Coordinates?.Latitude ?? 0, Coordinates?.Longitude ?? 0), 700, 700), true);
        // The map only displays; it accepts no touches of its own.
        Map.UserInteractionEnabled = false;
        // When Pin is null, no new delegate is set and the one from an earlier call stays.
        // Otherwise the pin string is used as the image file name for UIImage.
        if (Pin != null)
            Map.Delegate = new MKMapViewDelegateEx(Map, new UIImage(Pin));
        // The annotation is given empty title and subtitle strings, so it carries no text.
        Map.AddAnnotation(new StorePinAnnotation(
            new CLLocationCoordinate2D(Coordinates?.Latitude ?? 0, Coordinates?.Longitude ?? 0),
            string.Empty,
            string.Empty
        ));
    }

    #endregion

    #region Properties

    [Outlet]
    UILabel Address { get; set; }

    [Outlet]
    UILabel CityStateZip { get; set; }

    [Outlet]
    UIImageView DirectionsButton { get; set; }

    [Outlet]
    UIView FavoriteStarWrapper { get; set; }

    [Outlet]
    UILabel MakeMyStore { get; set; }

    [Outlet]
    UIView MakeMyStoreButton { get; set; }

    [Outlet]
    UIView MakeMyStoreView { get; set; }

    [Outlet]
    MKMapView Map { get; set; }

    [Outlet]
    UILabel StoreNumber { get; set; }

    [Outlet]
    UILabel StorePickupUnAvailableLabel { get; set; }

    #endregion

    #region Other Properties

    #region Public Properties

    public Coordinates Coordinates
    {
        get => _coordinates;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _coordinates = value;
            // The map is redrawn only when the value is non-null and differs from the map's
            // current centre. If the map is centred at 51.5, -0.1 and the same values arrive
            // again, UpdateMap is skipped. A null value is stored but leaves the map unchanged.
            if (value != null && (Map.Region.Center.Latitude != value.Latitude || Map.Region.Center.Longitude != value.Longitude))
                UpdateMap();
        }
    }

    public string Pin
    {
        get => _pin;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _pin = value;
            // The setter makes no comparison, so every Pin set redraws the map, even when the
            // string is the same.
            UpdateMap();
        }
    }

    #endregion

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReleaseDesignerOutlets()
    {
    }

    #endregion
}
