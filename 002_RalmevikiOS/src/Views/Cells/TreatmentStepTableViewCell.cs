using Foundation;
using Ralmevik.Core.Models;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// The registered name tracks the class name, so a rename must also be made where the cell is
    /// referenced by name.
    /// </summary>
    [Register(nameof(TreatmentStepTableViewCell))]
    public class TreatmentStepTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// This property has no getter, so values can only be pushed into it, for example by a
        /// one-way binding.
        /// </summary>
        public string HtmlDescription
        {
            set
            {
            }
        }
        /// <summary>
        /// This property is write-only as well, so the completed state cannot be read back from the
        /// cell.
        /// </summary>
        public bool StepCompleted
        {
            set
            {
            }
        }

        static TreatmentStepTableViewCell()
        {
        }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
        }

        /// <summary>
        /// Every outlet here is connected by name from the interface file, so a rename breaks the
        /// connection unless both sides change together.
        /// </summary>
        [Outlet]
        StyledButton AddToCartButton { get; set; }

        [Outlet]
        UIView BorderView { get; set; }

        [Outlet]
        UIView ImageContainer { get; set; }

        [Outlet]
        UIButton MarkAsDoneButton { get; set; }

        [Outlet]
        UIButton SeeDetailsButton { get; set; }

        [Outlet]
        UILabel ShortDescriptionLabel { get; set; }

        [Outlet]
        MvxLazyImageLoadingView StepImageView { get; set; }

        [Outlet]
        UIView TimeEstimateContainer { get; set; }

        [Outlet]
        UILabel TimeEstimateLabel { get; set; }

        [Outlet]
        UILabel TitleLabel { get; set; }

        [Outlet]
        UIView WarningBox { get; set; }

        [Outlet]
        UIView WarningContainer { get; set; }

        [Outlet]
        UILabel WarningLabel { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
