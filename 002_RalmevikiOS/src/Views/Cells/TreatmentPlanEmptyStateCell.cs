/*
 * Shows the treatment plan's empty state: a title, a subtitle, a background image, an action
 * button and a line describing that button, all bound to a TreatmentPlanEmptyStateViewModel. Setup
 * builds nothing, so the views come from outlets and every value arrives through the binding set
 * in ApplyBindings.
 */
using CoreGraphics;
using Foundation;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Converters;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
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
            var set = this.CreateBindingSet<TreatmentPlanEmptyStateCell, TreatmentPlanEmptyStateViewModel>();
            set.Bind(TitleLabel).To(vm => vm.TitleLabelText);
            set.Bind(SubtitleLabel).To(vm => vm.SubTextLabelText);
            // The view model's value passes through StringToImageConvertor before it reaches the
            // image view's Image property.
            set.Bind(MvxImageView).For(v => v.Image).To(vm => vm.BackgroundImageViewSource).WithConversion<StringToImageConvertor>();
            set.Bind(ActionButton).For(v => v.BindTitle()).To(vm => vm.ActionButtonText);
            set.Bind(ActionButton).To(vm => vm.ActionButtonCommand);
            // Visibility follows IsActionButtonVisible for the button only, because the
            // description label below is bound for its text alone and is not hidden with it.
            set.Bind(ActionButton).For(v => v.BindVisible()).To(vm => vm.IsActionButtonVisible);
            set.Bind(ActionButtonDescriptionLabel).To(vm => vm.ButtonDescription);
            set.Apply();
        }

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
