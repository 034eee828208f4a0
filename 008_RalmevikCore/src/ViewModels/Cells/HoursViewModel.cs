/*
 * Shows one day's opening hours and bolds the row when its day matches today's English weekday
 * name, ignoring case. So "monday" is bold on Mondays, but "Mon" never is. The check runs once in
 * the constructor and does not update later.
 */
using System;
using Ralmevik.DTO;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class HoursViewModel : BaseCellViewModel
    {
        private string _day;
        private string _hours;
        private bool _isBold;
        
        public string Day
        {
            get => _day;
            set => SetProperty(ref _day, value);
        }

        public string Hours
        {
            get => _hours;
            set => SetProperty(ref _hours, value);
        }

        public bool IsBold
        {
            get => _isBold;
            set => SetProperty(ref _isBold, value);
        }
        
        public HoursViewModel(Hours hour)
        {
            Day = hour.Day;
            Hours = hour.Time;
            IsBold = DateTime.Now.DayOfWeek.ToString().Equals(Day, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
