using CoreAnimation;
using Foundation;
using Ralmevik.Core.Interfaces;
using Ralmevik.iOS.Interfaces;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// The registered Objective-C name comes from nameof, so renaming this class also changes the
    /// name any nib or storyboard must use to find it.
    /// </summary>
    [Register(nameof(TreatmentPlanDetailHeaderTableViewCell))]
    public class TreatmentPlanDetailHeaderTableViewCell : BaseTableViewCell, ISummaryGraphTableViewCell
    {
        /// <summary>
        /// The private setter means only this cell can assign the summary view.
        /// </summary>
        public WaterTestSummaryView SummaryView { get; private set; }

        static TreatmentPlanDetailHeaderTableViewCell()
        {
        }

        protected override void Setup()
        {
        }

        public override void LayoutSubviews()
        {
        }

        protected override void ApplyBindings()
        {
        }

        /// <summary>
        /// Outlet names must match the connections in the interface file, so a rename here breaks
        /// those connections when the cell loads.
        /// </summary>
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
