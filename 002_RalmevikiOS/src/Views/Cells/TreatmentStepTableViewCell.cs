/*
 * Shows one step of a treatment plan: a title, an HTML description, an optional product image, an
 * optional time estimate, an optional warning, and three buttons to mark the step done, see
 * details and add to cart. ApplyBindings binds most outlets straight to a TreatmentCellViewModel.
 * The description and the done state go through the write-only HtmlDescription and StepCompleted
 * properties, which the set targets by name. Each optional part is shown or hidden through its
 * container's visibility, bound apart from its text.
 */
using Foundation;
using Ralmevik.Core.Models;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Converters;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(TreatmentStepTableViewCell))]
    public class TreatmentStepTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// Used only as a binding target. Each new value is turned into an attributed string by
        /// TextToHtmlConverter with the current UI culture, and it replaces the label's
        /// AttributedText.
        /// </summary>
        public string HtmlDescription
        {
            set
            {
                ShortDescriptionLabel.AttributedText = (NSAttributedString)new TextToHtmlConverter().Convert(value, typeof(NSAttributedString), null, System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Used only as a binding target. The done state shows as the button's Selected state, kept
        /// apart from its title, which is bound on its own.
        /// </summary>
        public bool StepCompleted
        {
            set
            {
                MarkAsDoneButton.Selected = value;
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
            var set = this.CreateBindingSet<TreatmentStepTableViewCell, TreatmentCellViewModel>();
            set.Bind(TitleLabel).To(vm => vm.TitleLabelText);
            // Binding to the cell itself by property name lets the setters above convert the value
            // before the label or button changes.
            set.Bind(this).For(nameof(HtmlDescription)).To(vm => vm.DescriptionText);
            set.Bind(StepImageView).For(v => v.ImageUrl).To(vm => vm.ProductImageUrl);
            set.Bind(ImageContainer).For(v => v.BindVisible()).To(vm => vm.ImageVisible);
            set.Bind(TimeEstimateLabel).To(vm => vm.EstimatedTimeLabelText);
            set.Bind(TimeEstimateContainer).For(v => v.BindVisible()).To(vm => vm.EstimatedTimeVisible);
            set.Bind(WarningLabel).To(vm => vm.WarningLabelText);
            set.Bind(WarningContainer).For(v => v.BindVisible()).To(vm => vm.WarningVisible);
            set.Bind(this).For(nameof(StepCompleted)).To(vm => vm.StepCompleted);
            set.Bind(MarkAsDoneButton).For(v => v.BindTitle()).To(vm => vm.MarkAsDone);
            // One button shows the MarkAsDone title and runs StepToggledCommand. Its Selected look
            // changes only when the view model's StepCompleted value flows back through the
            // binding to StepCompleted above.
            set.Bind(MarkAsDoneButton).To(vm => vm.StepToggledCommand);
            set.Bind(SeeDetailsButton).For(v => v.BindTitle()).To(vm => vm.SeeDetails);
            set.Bind(SeeDetailsButton).To(vm => vm.SeeDetailsCommand);
            set.Bind(AddToCartButton).For(v => v.BindTitle()).To(vm => vm.AddToCart);
            set.Bind(AddToCartButton).To(vm => vm.AddToCartCommand);
            set.Apply();
        }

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
