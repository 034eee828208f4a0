/*
 * A table cell that hosts a nested DynamicHeightTableView listing BLE devices. ApplyBindings
 * builds a DevicesTableViewSource for that inner table, sets it as the table's delegate, and binds
 * its items and selection command to an AvailableBleDeviceListCellViewModel. The same binding set
 * pushes a corner value into RoundCorner, which rounds and outlines the root view.
 */
using Foundation;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS;
using UIKit;
using CoreGraphics;
using static Ralmevik.SAL.Constants;
using Ralmevik.iOS.Constants;
using static Ralmevik.DTO.Product;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.ViewModels;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("AvailableBleDeviceListTableViewCell")]
    public class AvailableBleDeviceListTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// This setter is write-only. Besides setting the radius, it adds a dark gray 0.3-point
        /// border and clips subviews, so the inner table cannot draw past the rounded corners.
        /// </summary>
        public int RoundCorner
        {
            set
            {
                RootView.Layer.CornerRadius = value;
                RootView.Layer.BorderColor = UIColor.DarkGray.CGColor;
                RootView.Layer.BorderWidth = 0.3f;
                RootView.ClipsToBounds = true;
            }
        }
 
        protected override void Setup()
        {
            RootView.BackgroundColor = UIColor.White;
            AvailableDeviceTableView.BackgroundColor = UIColor.White;
            AvailableDeviceTableView.SeparatorStyle = UITableViewCellSeparatorStyle.None;
        
        }

        

        protected override void ApplyBindings()
        {
            // A new source is built from the inner table on each ApplyBindings call. It is set as
            // the table's weak delegate here, and its rows come from the ListItems binding below.
            var  source = new DevicesTableViewSource(AvailableDeviceTableView);
            AvailableDeviceTableView.WeakDelegate = source;
            var set = this.CreateBindingSet<AvailableBleDeviceListTableViewCell, Ralmevik.Core.ViewModels.Cells.AvailableBleDeviceListCellViewModel>();
            set.Bind(source).To(model => model.ListItems);
            set.Bind(this).For(nameof(RoundCorner)).To(x => x.RoundCorner);
            // SelectedItemChangedCommand is targeted by name, so selecting a row in the inner
            // table runs the view model's ItemSelectedCommand.
            set.Bind(source).For(nameof(source.SelectedItemChangedCommand)).To(model => model.ItemSelectedCommand);
            set.Apply();
            // After Apply, the inner table is reloaded and marked for redraw so it shows the items
            // just bound rather than what it showed before.
            AvailableDeviceTableView.ReloadData();
            AvailableDeviceTableView.SetNeedsDisplay();
        }

        [Outlet]
        UIView RootView { get; set; }

        [Outlet]
        DynamicHeightTableView AvailableDeviceTableView { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (RootView != null)
            {
                RootView.Dispose();
                RootView = null;
            }

            if (AvailableDeviceTableView != null)
            {
                AvailableDeviceTableView.Dispose();
                AvailableDeviceTableView = null;
            }
        }
    }
}
