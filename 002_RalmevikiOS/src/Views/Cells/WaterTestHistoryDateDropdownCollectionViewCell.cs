/*
 * Collection cell at the head of the water test history. A picker button shows the chosen date and
 * reveals a hidden month picker container, which a Done toolbar item closes; a View Treatment
 * Plans button is shown when the view model allows it. AwakeFromNib first lets the base hand Setup
 * and ApplyBindings to SafeInvokeOnMainThread, then translates the button text, builds the toolbar
 * and hooks the picker button. The date text field binds SelectedDate twice: once, formatted, to
 * its Text and once to its own SelectedDate.
 */
using System;
using UIKit;
using Foundation;
using Ralmevik.Core.ViewModel.WaterTest;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Views.Base;
using Ralmevik.iOS.Resources;
using Ralmevik.Core.Extensions;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Extensions;
using Prisatix.MAUI.Abstractions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("WaterTestHistoryDateDropdownCollectionViewCell")]
    public class WaterTestHistoryDateDropdownCollectionViewCell : BaseCollectionViewCell
    {
        /// <summary>
        /// Done bar for the month picker, built once in AwakeFromNib and kept so its container can
        /// hold it.
        /// </summary>
        UIToolbar toolbar;
        /// <summary>
        /// One converter instance, reused by the date field's Text binding to turn SelectedDate
        /// into text.
        /// </summary>
        IDateValueConverter dateConverter = new DateValueConverter();

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // The title and the accessibility label use the same translated resource, so VoiceOver
            // reads what is shown.
            ViewTreatmentPlansButton.SetTitle(ButtonStringResource.ViewTreatmentPlansButton.Translate(), UIControlState.Normal);
            ViewTreatmentPlansButton.AccessibilityLabel = ButtonStringResource.ViewTreatmentPlansButton.Translate();

            // The toolbar is created with no frame and is pinned by constraints to the top edge
            // of MonthPickerContainer.
            toolbar = new UIToolbar();
            // Turned off so the anchors activated below, not an autoresizing mask, place the
            // toolbar.
            toolbar.TranslatesAutoresizingMaskIntoConstraints = false;
            toolbar.TintColor = ColorResources.Primary;
            toolbar.BarStyle = UIBarStyle.Black;
            toolbar.TintAdjustmentMode = UIViewTintAdjustmentMode.Automatic;
            toolbar.AccessibilityLabel = "DoneButton".Translate();

            toolbar.Items = new[] {
                new UIBarButtonItem ("DoneButton".Translate(),UIBarButtonItemStyle.Plain, (sender, e) => {
                    // Done only hides the container and sets no value itself.
                    MonthPickerContainer.Hidden = true;
                })
            };
            MonthPickerContainer.AddSubview(toolbar);
            // Only leading, trailing and top are pinned; no height or bottom constraint is set, so
            // the toolbar's own size decides its height.
            NSLayoutConstraint.ActivateConstraints(new[] {
                toolbar.LeadingAnchor.ConstraintEqualTo(MonthPickerContainer.LeadingAnchor),
                toolbar.TrailingAnchor.ConstraintEqualTo(MonthPickerContainer.TrailingAnchor),
                toolbar.TopAnchor.ConstraintEqualTo(MonthPickerContainer.TopAnchor)
            });
            // Each AwakeFromNib adds this handler once; the handler only shows the picker
            // container.
            PickerButton.TouchUpInside += PickerButtonTouchUpInside;

        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<WaterTestHistoryDateDropdownCollectionViewCell, WaterTestHistoryDateDropdownCellViewModel>();

            set.Bind(PickerButton).For("Title").To(vm => vm.DateText);

            set.Bind(ViewTreatmentPlansButton).For(v => v.BindTouchUpInside()).To(vm => vm.ViewTreatmentPlansCommand);
            // Visible ties whether the button is shown to ShowViewTreatmentsButton, separately
            // from the tap binding above.
            set.Bind(ViewTreatmentPlansButton).For("Visible").To(vm => vm.ShowViewTreatmentsButton);

            // OneWay means the text is only written from SelectedDate and never read back; the
            // format string is passed to dateConverter as its parameter.
            set.Bind(DateTextField).For(v => v.Text).To(vm => vm.SelectedDate).OneWay().WithConversion(dateConverter, "ddd, MMMM d, yyyy");
            // The field's own SelectedDate is bound to the same view model property, so the picker
            // value and the shown text both follow it.
            set.Bind(DateTextField).For(v => v.SelectedDate).To(vm => vm.SelectedDate);

            set.Apply();
        }

        void PickerButtonTouchUpInside(object sender, EventArgs e)
        {
            // Shows the picker container again; Done in the toolbar hides it.
            MonthPickerContainer.Hidden = false;
        }

        void ReleaseDesignerOutlets()
        {
            if(DateTextField != null)
            {
                DateTextField.Dispose();
                DateTextField = null;
            }
            if(LowerContainer != null)
            {
                LowerContainer.Dispose();
                LowerContainer = null;
            }
            if(MonthPickerContainer != null)
            {
                MonthPickerContainer.Dispose();
                MonthPickerContainer = null;
            }
            if(PickerButton != null)
            {
                PickerButton.Dispose();
                PickerButton = null;
            }
            if(ViewTreatmentPlansButton != null)
            {
                ViewTreatmentPlansButton.Dispose();
                ViewTreatmentPlansButton = null;
            }
        }
        [Outlet]
        UIButton PickerButton {get;set;}
        [Outlet]
        UIView MonthPickerContainer {get;set;}
        [Outlet]
        UIStackView LowerContainer {get;set;}
        [Outlet]
        DatePickerTextField DateTextField {get;set;}
        [Outlet]
        UIButton ViewTreatmentPlansButton {get;set;}
    }
}
