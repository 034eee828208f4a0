/*
 * Shows a month picker cell. SelectedDate holds the chosen date, DateText shows it as the full
 * month name and year in the current culture, and each new selection is passed to
 * DateChangedCommand.
 */
using MvvmCross.Commands;
using System;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class DateDropdownCellViewModel : BaseCellViewModel
    {
        public IMvxAsyncCommand<DateTime> DateChangedCommand { get; set; }

        private string _dateText;
        public string DateText
        {
            get => _dateText;
            set => SetProperty(ref _dateText, value);
        }

        private DateTime _selectedDate;
        public DateTime SelectedDate
        {
            get => _selectedDate;

            // Every assignment runs the command before DateText is refreshed, even when the date
            // is unchanged. No change is raised for SelectedDate itself.
            set
            {
                _selectedDate = value;
                DateChangedCommand.Execute(_selectedDate);
                SetDisplayValue();
            }
        }

        private string _title;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public DateDropdownCellViewModel(DateTime currentMonth, IMvxAsyncCommand<DateTime> command)
        {
            // The field is written directly because the property setter would execute
            // DateChangedCommand, which is still null at this point.
            _selectedDate = currentMonth;
            SetDisplayValue();
            DateChangedCommand = command;

            Title = Tools.Strings.ChooseDate;
        }

        private void SetDisplayValue()
        {
            DateText = SelectedDate.ToString("MMMM yyyy");
        }
    }
}
