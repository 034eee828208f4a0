using Prisatix.MAUI.Abstraction;
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.Interfaces;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.WaterTesting
{
    [Register("WaterTestSummaryTableViewCell")]
    public class WaterTestSummaryTableViewCell : BaseTableViewCell, ISummaryGraphTableViewCell
    {
        /// <summary>
        /// Created with the cell so that Setup can add it to the holder view before any layout pass
        /// runs.
        /// </summary>
        public WaterTestSummaryView SummaryView { get; private set; } = new WaterTestSummaryView();

        static WaterTestSummaryTableViewCell()
        {
        }

        protected override void Setup()
        {
            // Runs from AwakeFromNib, after the outlets are connected, so the holder view exists
            // here.
            SummaryViewHolder.AddSubview(SummaryView);
        }

        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            // The summary view is not sized by constraints, so it is resized to the holder's
            // bounds on every layout pass.
            SummaryView.Frame = SummaryViewHolder.Bounds;
        }

        protected override void ApplyBindings()
        {
            // The binding set is applied empty, so this cell binds no view model properties.
            var set = this.CreateBindingSet<WaterTestSummaryTableViewCell, WaterTestSummaryTableCellViewModel>();
            set.Apply();
        }

        #region Outlets
#pragma warning disable 0169, 0414, 0649
        [Outlet]
        UIView SummaryViewHolder { get; set; }
#pragma warning restore 0169, 0414, 0649
        #endregion

        void ReleaseDesignerOutlets()
        {
        }
    }
}
