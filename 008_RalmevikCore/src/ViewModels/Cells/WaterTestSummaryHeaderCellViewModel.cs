/*
 * Formats the header for one water test result: the test name, plus the test timestamp converted
 * to local time as a date and a time.
 */
using System;
namespace Ralmevik.Core.ViewModels.Cells
{
    public class WaterTestSummaryHeaderCellViewModel : BaseCellViewModel
    {
        private string _waterTestName;

        public string WaterTestName
        {
            get => _waterTestName;
            set => SetProperty(ref _waterTestName, value);
        }

        private string _waterTestDate;

        public string WaterTestDate
        {
            get => _waterTestDate;
            set => SetProperty(ref _waterTestDate, value);
        }

        private readonly DateTime _testDate;

        public WaterTestSummaryHeaderCellViewModel(string testName, DateTime testDate)
        {
            _testDate = testDate;
            WaterTestName = testName;
            // ToLocalTime treats an Unspecified-kind time as UTC. "hh" is a 12-hour clock, so
            // 14:05 local shows as "02:05" with no AM/PM marker. The month abbreviation follows
            // the current culture.
            WaterTestDate = $"{testDate.ToLocalTime().ToString("MMM dd, yyyy")} | {testDate.ToLocalTime().ToString("hh:mm")}";
        }
    }
}
