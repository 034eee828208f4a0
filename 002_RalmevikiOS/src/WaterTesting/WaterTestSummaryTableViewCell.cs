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
        /// Made from its nib with the cell, so its outlets are connected and Setup can add it to the
        /// holder view before any layout pass runs.
        /// </summary>
        public WaterTestSummaryView SummaryView { get; private set; } = (WaterTestSummaryView)UINib.FromName(nameof(WaterTestSummaryView), null).Instantiate(null, null)[0];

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
            // The summary view draws the row's graph view model: the model goes in before the
            // sample value, which is placed on the model's scale.
            var set = this.CreateBindingSet<WaterTestSummaryTableViewCell, Ralmevik.Core.ViewModels.Cells.WaterTestSummaryCellViewModel>();
            set.Bind(SummaryView).For(v => v.WaterTestingModel).To(vm => vm.GraphViewModel.WaterTestingModel);
            set.Bind(SummaryView).For(nameof(WaterTestSummaryView.GradientBeginingColor)).To(vm => vm.GraphViewModel.GradientBeginingColor);
            set.Bind(SummaryView).For(nameof(WaterTestSummaryView.GradientEndColor)).To(vm => vm.GraphViewModel.GradientEndColor);
            set.Bind(SummaryView).For(nameof(WaterTestSummaryView.InfoIconVisible)).To(vm => vm.GraphViewModel.InfoIconVisible);
            set.Bind(SummaryView).For(nameof(WaterTestSummaryView.SampleValue)).To(vm => vm.GraphViewModel.WaterTestingModel.CurrentValue);
            set.Bind(SummaryView.MyAbbreviationLabel).For(v => v.Text).To(vm => vm.GraphViewModel.Abbreviation);
            set.Bind(SummaryView.MyIdealLabel).For(v => v.Text).To(vm => vm.GraphViewModel.IdealText);
            set.Bind(SummaryView.MyMinRangeLabel).For(v => v.Text).To(vm => vm.GraphViewModel.MinRange);
            set.Bind(SummaryView.MyMaxRangeLabel).For(v => v.Text).To(vm => vm.GraphViewModel.MaxRange);
            set.Bind(SummaryView.MyNotEnteredLabel).For(v => v.Text).To(vm => vm.GraphViewModel.NotEnteredText);
            set.Bind(SummaryView.MyNotEnteredLabel).For("Visible").To(vm => vm.GraphViewModel.NotEnteredVisible);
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
