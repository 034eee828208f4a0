/*
 * Shows a treatment plan's header row with a title, a subtitle, a read-more button and a summary
 * graph loaded from a nib. Setup creates the graph and adds it to its holder. LayoutSubviews
 * resizes the graph to the holder on every layout pass. ApplyBindings ties the labels and the
 * button to a TreatmentPlanDetailHeaderCellViewModel, and WaterTestSummaryTableViewCell.BindGraph
 * adds the graph to the same set before Apply runs.
 */
using CoreAnimation;
using Foundation;
using Ralmevik.Core.Interfaces;
using Ralmevik.iOS.Interfaces;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels.Cells;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(TreatmentPlanDetailHeaderTableViewCell))]
    public class TreatmentPlanDetailHeaderTableViewCell : BaseTableViewCell, ISummaryGraphTableViewCell
    {
        /// <summary>
        /// Stays null until Setup assigns it, and both LayoutSubviews and ApplyBindings dereference
        /// it.
        /// </summary>
        public WaterTestSummaryView SummaryView { get; private set; }

        static TreatmentPlanDetailHeaderTableViewCell()
        {
        }

        protected override void Setup()
        {
            // The chemical's range graph, made from its nib, sits in the holder view.
            SummaryView = (WaterTestSummaryView)UINib.FromName(nameof(WaterTestSummaryView), null).Instantiate(null, null)[0];
            SummaryViewHolder.AddSubview(SummaryView);
        }

        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            // The frame is copied from the holder's bounds after the base layout has sized the
            // holder, so the graph follows each change in the cell's size.
            SummaryView.Frame = SummaryViewHolder.Bounds;
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<TreatmentPlanDetailHeaderTableViewCell, TreatmentPlanDetailHeaderCellViewModel>();
            set.Bind(TitleLabel).To(vm => vm.Title);
            set.Bind(SubtitleLabel).To(vm => vm.Subtitle);
            set.Bind(ReadMoreButton).For(v => v.BindTitle()).To(vm => vm.Buttontitle);
            set.Bind(ReadMoreButton).To(vm => vm.SeeDetailsCommand);
            // The graph's bindings join this same set, so the Apply call below applies them
            // together with the label and button bindings.
            Ralmevik.iOS.WaterTesting.WaterTestSummaryTableViewCell.BindGraph(set, SummaryView);
            set.Apply();
        }

        [Outlet]
        UIButton ReadMoreButton { get; set; }

        [Outlet]
        UILabel SubtitleLabel { get; set; }

        [Outlet]
        UIView SummaryViewHolder { get; set; }

        [Outlet]
        UILabel TitleLabel { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
