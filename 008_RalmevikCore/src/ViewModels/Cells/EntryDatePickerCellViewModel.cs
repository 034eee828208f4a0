/*
 * Date-picker entry cell: setting SelectedDate formats it as a month name and a four-digit year
 * and writes that text to both DateText and the inherited Value, so validation sees the formatted
 * text. Until a date is picked, DateText shows the placeholder.
 */
using System;
using FluentValidation;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class EntryDatePickerCellViewModel : EntryCellViewModel
    {
        private string _dateText;
        private DateTime _selectedDate;

        public string DateText
        {
            get => _dateText;
            set => SetProperty(ref _dateText, value);
        }

        public DateTime SelectedDate
        {
            get => _selectedDate;
            set
            {
                SetProperty(ref _selectedDate, value);
                SetDisplayValue();
            }
        }

        public EntryDatePickerCellViewModel(string title, string placeholderText, string regex, string errorMessage = null, bool required = true) : base(title, placeholderText, regex, errorMessage, required)
        {
            DateText = placeholderText;            
        }

        private void SetDisplayValue()
        {            
            // The day is dropped, and the month name follows the current culture.
            DateText = SelectedDate.ToString("MMMM yyyy");
            Value = DateText;            
        }
    }
}
