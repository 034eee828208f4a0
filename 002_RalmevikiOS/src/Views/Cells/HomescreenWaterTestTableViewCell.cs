/*
 * Home-screen card cell that summarises a water test. ApplyBindings links its labels and buttons
 * to HomescreenWaterTestCellViewModel and binds the view model's PresentingWaterTestingModels list
 * onto WaterTestingModels. Each time that list is set, SetGraphModels empties
 * GraphHolderStackView. CreateGraphView then loads one HomeWaterTestSummaryView from its nib for
 * each chemical, in list order. So after every assignment the stack holds exactly one graph per
 * model in the last list.
 */
using CoreGraphics;
using Firebase.Analytics;
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.Helpers;
using Ralmevik.Core.Models;
using Ralmevik.DTO.Helpers;
using Ralmevik.iOS.Constants;
using Ralmevik.iOS.Controllers;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Resources;
using Ralmevik.iOS.Views.Base;
using Ralmevik.iOS.Views.Controllers;
using System.Collections.Generic;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels.Cells;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("HomescreenWaterTestTableViewCell")]
    public partial class HomescreenWaterTestTableViewCell : BaseCardTableViewCell
    {
        /// <summary>
        /// Chemical results for the graphs: setting them draws one graph per chemical, in order.
        /// </summary>
        public List<WaterTestSummaryChemicalModel> WaterTestingModels
        {
            // The field must be stored before SetGraphModels runs, because CreateGraphView reads
            // the models by index through the getter.
            set
            {
                _waterTestingModels = value;
                SetGraphModels();
            }
            get => _waterTestingModels;
        }

        private List<WaterTestSummaryChemicalModel> _waterTestingModels;

        #region DesignerOutlets

        [Outlet]
        private UIButton BackgroundButton { get; set; }

        [Outlet]
        private UILabel BalanceText { get; set; }

        [Outlet]
        private UIView CardHolder { get; set; }

        [Outlet]
        private UIButton ExpandButton { get; set; }

        [Outlet]
        private UIImageView ExpandIcon { get; set; }

        [Outlet]
        private UIStackView GraphHolderStackView { get; set; }

        [Outlet]
        private UILabel PoolNameLabel { get; set; }

        [Outlet]
        private UIButton TreatmentPlanButton { get; set; }

        [Outlet]
        private UIView WaterScoreContainer { get; set; }

        [Outlet]
        private UILabel WaterScorePercentageLabel { get; set; }

        [Outlet]
        private UILabel WaterScoreTitleLabel { get; set; }

        [Outlet]
        private UILabel WaterTestLocationLabel { get; set; }

        [Outlet]
        private UILabel WaterTestTimeLabel { get; set; }

        #endregion DesignerOutlets

        static HomescreenWaterTestTableViewCell() { }

        #region -Overrides
        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<HomescreenWaterTestTableViewCell, HomescreenWaterTestCellViewModel>();
            set.Bind(PoolNameLabel).To(vm => vm.PoolNameText);
            set.Bind(WaterTestLocationLabel).To(vm => vm.WaterTestLocationText);
            // BalanceText is visible only while IsBalanced is true.
            set.Bind(BalanceText).For(v => v.BindVisible()).To(vm => vm.IsBalanced);
            set.Bind(this).For(v => v.WaterTestingModels).To(vm => vm.PresentingWaterTestingModels);
            set.Bind(TreatmentPlanButton).For(v => v.BindTitle()).To(vm => vm.ViewTreatmentPlan);
            // The title button and the full-card background button run the same command, so a tap
            // anywhere on the card opens the treatment plan.
            set.Bind(TreatmentPlanButton).To(vm => vm.OpenTreatmentPlanCommand);
            set.Bind(BackgroundButton).To(vm => vm.OpenTreatmentPlanCommand);
            set.Apply();
        }

        private void CreateGraphView(int index)
        {
            // Instantiate returns the nib's top-level objects. The first one is cast directly, so
            // it must be a HomeWaterTestSummaryView or an InvalidCastException is thrown.
            var graph = (HomeWaterTestSummaryView)UINib.FromName(nameof(HomeWaterTestSummaryView), null).Instantiate(null, null)[0];
            graph.WaterTestingModel = WaterTestingModels[index];
            GraphHolderStackView.AddArrangedSubview(graph);
        }

        private void SetGraphModels()
        {
            // Removing a view from the arranged list alone leaves it as a subview, so
            // RemoveFromSuperview is also called to take it off screen.
            foreach (var graph in GraphHolderStackView.ArrangedSubviews)
            {
                GraphHolderStackView.RemoveArrangedSubview(graph);
                graph.RemoveFromSuperview();
            }

            // A null list counts as zero and leaves the stack empty. A list of three models adds
            // graphs for indexes 0, 1 and 2, top to bottom in that order.
            for (var i = 0; i < (WaterTestingModels?.Count ?? 0); i++)
                CreateGraphView(i);
        }
        #endregion

        #region DesignerOutlets
        void ReleaseDesignerOutlets()
        {
        }
        #endregion DesignerOutlets
    }
}
