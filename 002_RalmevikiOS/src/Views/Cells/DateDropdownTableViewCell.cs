/*
 * Table cell for choosing a month. After the base bindings, it binds the button's title to the
 * view model's date text and binds the custom date field's SelectedDate to the view model's
 * SelectedDate.
 */
using Foundation;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.DataSources;
using Ralmevik.iOS.Settings;
using Ralmevik.iOS.Views.Base;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(DateDropdownTableViewCell))]
    public class DateDropdownTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            // The button shows the chosen month; a month picked in the field goes to the view model.
            var set = this.CreateBindingSet<DateDropdownTableViewCell, Ralmevik.Core.ViewModels.Cells.DateDropdownCellViewModel>();
            // The target property is named by string, so a misspelt name shows up only at run
            // time, not at compile time.
            set.Bind(PickerButton).For("Title").To(vm => vm.DateText);
            set.Bind(DateTextField).For(v => v.SelectedDate).To(vm => vm.SelectedDate);
            // None of the Bind calls above take effect until Apply runs.
            set.Apply();
        }

        [Outlet]
        DatePickerTextField DateTextField { get; set; }

        [Outlet]
        UIView MonthPickerContainer { get; set; }

        [Outlet]
        UIButton PickerButton { get; set; }

        /// <summary>
        /// Each outlet is disposed and nulled only if it is set, so outlets the nib left
        /// unconnected are skipped.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (DateTextField != null)
            {
                DateTextField.Dispose();
                DateTextField = null;
            }

            if (MonthPickerContainer != null)
            {
                MonthPickerContainer.Dispose();
                MonthPickerContainer = null;
            }

            if (PickerButton != null)
            {
                PickerButton.Dispose();
                PickerButton = null;
            }
        }
    }
}
