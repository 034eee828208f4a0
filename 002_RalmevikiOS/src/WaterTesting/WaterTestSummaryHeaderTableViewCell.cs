/*
 * Shows a water test's name and date in a header row, bound to a
 * WaterTestSummaryHeaderCellViewModel; IconBgView is not bound. BaseTableViewCell calls
 * ApplyBindings once the nib is loaded.
 */
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.WaterTesting
{
    [Register("WaterTestSummaryHeaderTableViewCell")]
    public class WaterTestSummaryHeaderTableViewCell : BaseTableViewCell
    {
        static WaterTestSummaryHeaderTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<WaterTestSummaryHeaderTableViewCell, Ralmevik.Core.ViewModels.Cells.WaterTestSummaryHeaderCellViewModel>();
            // Both labels bind through the UILabel default target, Text, because no For is given.
            set.Bind(WaterTestNameLabel).To(vm => vm.WaterTestName);
            set.Bind(WaterTestDateLabel).To(vm => vm.WaterTestDate);
            // Neither label shows a value until Apply runs.
            set.Apply();
        }

        #region Outlets
#pragma warning disable 0169, 0414, 0649
        [Outlet]
        UIView IconBgView { get; set; }
        [Outlet]
        UILabel WaterTestDateLabel { get; set; }
        [Outlet]
        UILabel WaterTestNameLabel { get; set; }
#pragma warning restore 0169, 0414, 0649
        #endregion

        void ReleaseDesignerOutlets()
        {
        }
    }
}
