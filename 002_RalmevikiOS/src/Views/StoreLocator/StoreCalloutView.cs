/*
 * Shows one store's name, address, city/state/zip line, phone, logo and opening hours in a view
 * loaded from the nib of the same name. AwakeFromNib binds the hours table and the text labels as
 * soon as the nib loads. ApplyBindings adds visibility, logo and phone bindings through DelayBind,
 * which waits for a data context. SetContext decides whether to call it. AddBottomCallout removes
 * every StoreCalloutView among the superview's subviews and adds a copy of this view along the
 * bottom, bound to the same data context.
 */
using System;
using Foundation;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Services;
using Ralmevik.iOS.Tools.Constants;
using Ralmevik.iOS.Tools.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;
using Application = UIKit.UIApplication;
using UrlOptions = UIKit.UIApplicationOpenUrlOptions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Tools.Converters;
using Ralmevik.iOS.Tools.Utils;
using Ralmevik.iOS.Tools.Views.Cells;
using Ralmevik.iOS.Tools.Views;
using Humanizer;
using MvvmCross.ViewModels;
using Ralmevik.Core.ViewModels.Base;
using Ralmevik.iOS.View.Base;
using Ralmevik.Core.Constants;
using Ralmevik.iOS.Services.ApiService;
using Ralmevik.iOS.Tools.Vendor;

namespace Ralmevik.iOS.Views.StoreLocator;

[Register(nameof(StoreCalloutView))]
public class StoreCalloutView : MvxView
{
    /// <summary>
    /// Table source for HoursTable, created in AwakeFromNib; its items come from the view model's
    /// Hours through binding.
    /// </summary>
    protected MvxTableViewSource _source;

    /// <summary>
    /// Loaded from the main bundle under the class name, so the nib file must carry that name.
    /// </summary>
    public static readonly UINib Nib = UINib.FromName(nameof(StoreCalloutView), NSBundle.MainBundle);

    [Outlet]
    private UILabel Address { get; set; }
    [Outlet]
    private UILabel CityStateZip { get; set; }
    [Outlet]
    private UIImageView CloseImageButton { get; set; }
    [Outlet]
    private UITableView HoursTable { get; set; }
    [Outlet]
    private UIImageView Logo { get; set; }
    [Outlet]
    private UILabel Name { get; set; }
    [Outlet]
    private UILabel Phone { get; set; }
    [Outlet]
    private UIView Root { get; set; }

    /// <summary>
    /// The handle constructor lets the runtime wrap the native view when the nib is unarchived.
    /// </summary>
    public StoreCalloutView(IntPtr handle) : base(handle) { }

    public override void AwakeFromNib()
    {
        base.AwakeFromNib();
        // Pull-to-refresh is switched off, because the hours table only shows the bound list.
        _source = new MvxTableViewSource(HoursTable)
        {
            RefreshGestureEnabled = false
        };
        var bindingSet = this.CreateBindingSet<StoreCalloutView, PickupStoreViewModel>();

        // The selector picks a cell type for each item: items of StoreHourViewModel.ItemType get a
        // StoreHourCell.
        var factory = new MvxCellTemplateSelector(HoursTable);

        _source.CellFactory = new MvxCellTemplateFactory(factory);

        factory.AddCellTypeMapping<StoreHourCell>(StoreHourViewModel.ItemType);

        bindingSet.Bind(_source).To(vm => vm.Hours);

        bindingSet.Bind(Name).To(vm => vm.Name);
        bindingSet.Bind(Address).To(vm => vm.Address.AddressLine1);
        // The converter receives the whole Address and builds the single city/state/zip text from
        // it, while the line above shows only AddressLine1.
        bindingSet.Bind(CityStateZip).For(v => v.Text).To(vm => vm.Address).WithConversion(new AddressToCityStateZipConverter(), null);

        bindingSet.Apply();
    }

    /// <summary>
    /// ApplyBindings is called only when the context is a TypeaheadItem whose ClearCommand is null;
    /// any other context just becomes the DataContext. DataContext is assigned after that call, so
    /// the bindings deferred by DelayBind run against this context.
    /// </summary>
    public void SetContext(MvxViewModel context)
    {
        if (context is TypeaheadItem textEntryItemViewModel)
        {
            if (textEntryItemViewModel.ClearCommand is null)
            {
                ApplyBindings();
            }
        }
        DataContext = context;
    }

    protected void ApplyBindings()
    {
        this.DelayBind(() =>
        {
            var bindingSet = this.CreateBindingSet<StoreCalloutView, PickupStoreViewModel>();

            // CallOutVisibilityConverter turns CalloutView into Hidden for both the root and the
            // close image. Phone binds the whole view model, so PhoneConverter reads what it needs
            // from it.
            bindingSet.Bind(Root).For(v => v.Hidden).To(vm => vm.CalloutView).WithConversion(new CallOutVisibilityConverter(), null);
            bindingSet.Bind(CloseImageButton).For(m => m.Hidden).To(vm => vm.CalloutView).WithConversion(new CallOutVisibilityConverter(), null);
            bindingSet.Bind(Logo).For(v => v.Image).To(vm => vm.Region).WithConversion(new BannerToLogoConverter(), null);
            bindingSet.Bind(Phone).For(v => v.Text).To(vm => vm).WithConversion(new PhoneConverter(), null);
            bindingSet.Apply();
        });
    }

    void AddBottomCallout()
    {
        // Every StoreCalloutView found among the superview's subviews is removed before the new
        // copy is added.
        foreach (var subView in Superview.Subviews)
        {
            if (subView is StoreCalloutView calloutView)
            {
                calloutView.RemoveFromSuperview();
            }
        }

        try
        {
            StoreCalloutView customView;
            // With a 64-bit nint the view is copied with Clone. Otherwise it is archived and
            // unarchived with NSKeyedArchiver, and an archiving error is written to the error
            // stream and ends the method.
            if (nint.Size == sizeof(long))
            {
                customView = this.Clone<StoreCalloutView>();
            }
            else
            {
                var data = NSKeyedArchiver.GetArchivedData(this, true, out var err);
                if (err != null)
                {
                    Console.Error.WriteLine(err);
                    return;
                }
                customView = NSKeyedUnarchiver.UnarchiveObject(data) as StoreCalloutView;
            }
            // The copy is 300 points tall and as wide as the superview, along its bottom edge; for
            // example, a superview 800 tall gives y = 500.
            customView.Frame = new CoreGraphics.CGRect(0, Superview.Height() - 300, Superview.Frame.Width, 300);
            // The copy shares this view's DataContext and shows its root at once. The binding set
            // below binds the copy's views from this view's context.
            customView.DataContext = this.DataContext;
            customView.Root.Hidden = false;
            customView.ApplyBindings();
            var bindingSet = this.CreateBindingSet<StoreCalloutView, PickupStoreViewModel>();
            bindingSet.Bind(customView.Root).For(v => v.Hidden).To(vm => vm.CalloutView).WithConversion(new CallOutVisibilityConverter(), null);
            bindingSet.Bind(customView.CityStateZip).For(v => v.Text).To(vm => vm.Address).WithConversion(new AddressToCityStateZipConverter(), null);
            bindingSet.Bind(customView.Logo).For(v => v.Image).To(vm => vm.Region).WithConversion(new BannerToLogoConverter(), null);
            bindingSet.Bind(customView.Phone).For(v => v.Text).To(vm => vm).WithConversion(new PhoneConverter(), null);
            bindingSet.Apply();
            Superview.AddSubview(customView);
        }
        catch (Exception ex)
        {
            // Any exception while copying or placing only writes its message to the console.
            Console.WriteLine(ex.Message);
        }
    }

    #region Memory Managment
    private void ReleaseDesignerOutlets()
    {
    }
    #endregion
}
