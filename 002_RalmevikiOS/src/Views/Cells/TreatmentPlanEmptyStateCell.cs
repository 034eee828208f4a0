using CoreGraphics;
using Foundation;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// The registered name follows the class name, so a rename must be matched in the interface
    /// file that loads this cell.
    /// </summary>
    [Register(nameof(TreatmentPlanEmptyStateCell))]
    public class TreatmentPlanEmptyStateCell : BaseTableViewCell
    {
        static TreatmentPlanEmptyStateCell()
        {
        }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
        }

        /// <summary>
        /// Outlets are connected by name from the interface file and must be renamed on both sides
        /// together.
        /// </summary>
        [Outlet]
        UIButton ActionButton { get; set; }

        [Outlet]
        UILabel ActionButtonDescriptionLabel { get; set; }

        [Outlet]
        UIImageView MvxImageView { get; set; }

        [Outlet]
        UILabel SubtitleLabel { get; set; }

        [Outlet]
        UILabel TitleLabel { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
