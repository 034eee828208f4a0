using System;

namespace Ralmevik.iOS.CustomControls
{
    // How DatePickerTextField shows its selected value.
    public partial class DatePickerTextField
    {
        /// <summary>
        /// Shows the selected month and year in the field and turns the picker's wheels to them
        /// (the year wheel counts from the current year). Before a date is chosen the field stays
        /// empty.
        /// </summary>
        private void SettingToSelectedValue()
        {
            if (_selectedDate == default(DateTime))
                return;

            Text = _selectedDate.ToString("MM/yyyy");
            if (_datePicker != null)
            {
                _datePicker.Select(_selectedDate.Month - 1, 0, false);
                var yearRow = _selectedDate.Year - DateTime.Now.Year;
                if (yearRow >= 0)
                    _datePicker.Select(yearRow, 1, false);
            }
        }
    }
}
