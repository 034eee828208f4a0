/*
 * Prepares the data for a one-month chart of a single chemical: axis labels, x and y ranges, the
 * ideal band with its label, and the points to plot. The constructor derives everything from the
 * ChemicalModel and the given date. FilterValueModels then keeps the latest in-range reading for
 * each day of that month, flags each one as ideal or not, and sorts them by time.
 */
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class WaterTestHistoryGraphViewModel : MvxViewModel
    {
        /// <summary>
        /// Decimal places that both the value and the ideal bounds are rounded to before comparing,
        /// so tiny float differences at the band edges do not change the result.
        /// </summary>
        private const int AccurateDigits = 5;

        private string _notIdealLabel;
        private string _noDataLabel;

        private List<string> _yLabels;
        private List<string> _xLabels;
        private List<float> _xValueRange;
        private List<WaterTestValueModel> _dayValueList;

        private Color _graphLineColor = Colors.PeacockBlue;
        public Color GraphLineColor
        {
            get => _graphLineColor;
            set => SetProperty(ref _graphLineColor, value);
        }

        private Color _waterTestTypeColor = Colors.CoolGrey;
        public Color WaterTestTypeColor
        {
            get => _waterTestTypeColor;
            set => SetProperty(ref _waterTestTypeColor, value);
        }

        private string _waterTestTypeTitle = string.Empty;
        public string WaterTestTypeTitle
        {
            get => _waterTestTypeTitle;
            set => SetProperty(ref _waterTestTypeTitle, value);
        }

        private string _idealLabel = string.Empty;
        public string IdealLabel
        {
            get => _idealLabel;
            set => SetProperty(ref _idealLabel, value);
        }

        private List<float> _yValueRange = new List<float>() { 0.0f, 0.0f };
        public List<float> YValueRange
        {
            get => _yValueRange;
            set => SetProperty(ref _yValueRange, value);
        }

        private List<float> _idealYValueRange = new List<float>() { 0.0f, 0.0f };
        public List<float> IdealYValueRange
        {
            get => _idealYValueRange;
            set => SetProperty(ref _idealYValueRange, value);
        }

        public string NotIdealLabel
        {
            get => _notIdealLabel;
            set => SetProperty(ref _notIdealLabel, value);
        }

        private Color _axisLabelColor = Colors.CoolGrey;
        public Color AxisLabelColor
        {
            get => _axisLabelColor;
            set => SetProperty(ref _axisLabelColor, value);
        }

        public string NoDataLabel
        {
            get => _noDataLabel;
            set => SetProperty(ref _noDataLabel, value);
        }

        public List<string> YLabels
        {
            get => _yLabels;
            set => SetProperty(ref _yLabels, value);
        }

        public List<string> XLabels
        {
            get => _xLabels;
            set => SetProperty(ref _xLabels, value);
        }

        public List<float> XValueRange
        {
            get => _xValueRange;
            set => SetProperty(ref _xValueRange, value);
        }

        public List<WaterTestValueModel> DayValueList
        {
            get => _dayValueList;
            set => SetProperty(ref _dayValueList, value);
        }

        public WaterTestHistoryGraphViewModel(ChemicalModel model, List<WaterTestValueModel> dayValueList, DateTime date)
        {
            NoDataLabel = Strings.No_Data_Available;

            // Holds the number of days in the month, not the month number. For February of a leap
            // year it is 29, giving x labels "2/1" and "2/29" and an x range of 1 to 29.
            var month = DateTime.DaysInMonth(date.Year, date.Month);

            XLabels = new List<string> { $"{date.Month}/1", $"{date.Month}/{month}" };
            YLabels = model.WaterTestType.GetYLables();

            XValueRange = new List<float>() { 1.0f, month };
            IdealYValueRange = new List<float> { model.MinIdealRange, model.MaxIdealRange };
            YValueRange = new List<float> { model.MinRange, model.MaxRange };

            NotIdealLabel = Strings.Not_Ideal;
            // Equal bounds leave no band to describe, so only "Ideal" is shown. Otherwise bounds
            // of 7.2 and 7.8 produce "Ideal: 7.2 - 7.8" followed by the unit.
            if (IdealYValueRange[0] == IdealYValueRange[1])
            {
                IdealLabel = "Ideal";
            }
            else
            {
                IdealLabel = $"Ideal: {IdealYValueRange[0]:F1} - {IdealYValueRange[1]:F1} {WaterTestHelper.GetWaterTestUnit(model.WaterTestType)}";
            }

            WaterTestTypeTitle = model.WaterTestType.ToTitle();
            WaterTestTypeColor = model.ChemicalColor;

            // With a null list, DayValueList stays null, and callers check for that.
            if (dayValueList != null)
            {
                DayValueList = FilterValueModels(dayValueList, date.Month);
            }
        }

        private List<WaterTestValueModel> FilterValueModels(List<WaterTestValueModel> valueModelList, int currentMonth)
        {
            // Reads the ranges the constructor has already set, so those assignments must come
            // before the call to this method.
            var minIdealRange = IdealYValueRange[0];
            var maxIdealRange = IdealYValueRange[1];

            var minValidRange = YValueRange[0];
            var maxValidRange = YValueRange[1];

            // Readings outside the month or the valid y range are dropped first. A null YValue
            // also fails both lifted comparisons, so it is dropped here. The rest are grouped by
            // day of the month.
            var result = valueModelList
                .Where(vm => vm.TestValue.LocalTime.Month == currentMonth && vm.YValue >= minValidRange && vm.YValue <= maxValidRange)
                .GroupBy(v => v.TestValue.LocalTime.Day)
                .ToDictionary(
                    group => group.Key,
                    group =>
                    {
                        // Keeps only the latest reading of each day. With readings at 9:00 and
                        // 18:00 on day 5, only the 18:00 one remains.
                        return group
                            .OrderByDescending(v => v.TestValue.LocalTime)
                            .First();
                    })
                .Values
                .Select(v =>
                {
                    // Sets IsIdeal on the caller's own objects, not on copies. With an ideal band
                    // of 1.0 to 3.0, a value of 3.000001 rounds to 3.0 and counts as ideal.
                    v.IsIdeal = (Math.Round(minIdealRange, AccurateDigits)) <= Math.Round((v.YValue ?? 0), AccurateDigits) && (Math.Round(maxIdealRange, AccurateDigits)) >= Math.Round((v.YValue ?? 0), AccurateDigits);
                    return v;
                })
                .OrderBy(v => v.TestValue.LocalTime)
                .ToList();

            return result;
        }
    }
}
