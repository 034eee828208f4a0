/*
 * Shows a row for a treatment plan PDF. The title label is bound to the Title of a
 * TreatmentPlanPdfCellViewModel, and that is the only value this class binds. Setup adds no views
 * of its own.
 */
using Foundation;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Cells;
using UIKit;
using Ralmevik.iOS.Helpers;
using static Ralmevik.iOS.Config.AppColors;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(TreatmentPlanPdfTableViewCell))]
    public class TreatmentPlanPdfTableViewCell : BaseTableViewCell
    {
        static TreatmentPlanPdfTableViewCell()
        {
        }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<TreatmentPlanPdfTableViewCell, TreatmentPlanPdfCellViewModel>();
            set.Bind(Title).To(vm => vm.Title);
            set.Apply();
        }

        [Outlet]
        UIView BorderView { get; set; }

        [Outlet]
        UILabel Title { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
