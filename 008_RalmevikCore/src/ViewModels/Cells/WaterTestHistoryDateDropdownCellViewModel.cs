/*
 * Extends the month dropdown cell with an optional view-treatment-plans button: passing a command
 * shows and binds the button, and passing none hides it. The month and month-change command go
 * unchanged to DateDropdownCellViewModel, and the button's title is always the
 * view-treatment-plans string.
 */
using System;
using Ralmevik.Core.Tools;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class WaterTestHistoryDateDropdownCellViewModel : DateDropdownCellViewModel
    {
        private bool _showViewTreatmentsButton;
        public bool ShowViewTreatmentsButton
        {
            get => _showViewTreatmentsButton;
            set => SetProperty(ref _showViewTreatmentsButton, value);
        }

        public IMvxAsyncCommand ViewTreatmentPlansCommand { get; set; }
        
        private string _treatmentPlanTitle;

        public string TreatmentPlanTitle
        {
            get => _treatmentPlanTitle;
            set => SetProperty(ref _treatmentPlanTitle, value);
        }

        public WaterTestHistoryDateDropdownCellViewModel(DateTime currentMonth, IMvxAsyncCommand<DateTime> command, IMvxAsyncCommand viewTreatmentPlansCommand = null) : base(currentMonth, command)
        {
            // Visibility is decided once here, so assigning ViewTreatmentPlansCommand later does
            // not show or hide the button.
            ShowViewTreatmentsButton = viewTreatmentPlansCommand != null;
            ViewTreatmentPlansCommand = viewTreatmentPlansCommand;
            TreatmentPlanTitle = Strings.ViewTreatmentPlans;
        }
    }
}
