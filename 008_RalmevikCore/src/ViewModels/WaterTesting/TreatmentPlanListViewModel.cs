/*
 * Shows a month picker row followed by one tappable card per treatment-plan result, with each
 * card's key the result id and its date the timestamp. Prepare seeds the results, pool id and
 * selected date from the navigation parameter, and each ViewAppearing rebuilds the rows from them.
 * Picking a date fetches the pool's water-test history around that month, refills the results from
 * it and rebuilds the rows. Tapping a card downloads that result's treatment-plan PDF and opens it
 * in the browser.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using Constants = Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class TreatmentPlanListViewModel : BaseListViewModel<TreatmentPlanListParameter>
    {
        private Dictionary<string, DateTime> _options;
        private string _poolId;
        private DateTime _lastSelectedDate;

        private IMvxAsyncCommand<DateTime> _dateChangedCommand;

        /// <summary>
        /// Created lazily and handed to the date picker row, so every rebuild of the list reuses
        /// this one command instance.
        /// </summary>
        private IMvxAsyncCommand<DateTime> DateChangedCommand =>
            _dateChangedCommand ?? (_dateChangedCommand = new MvxAsyncCommand<DateTime>(RefreshOnDateChange));

        public TreatmentPlanListViewModel(IAggregatedServices services) : base(services)
        {
            TableBackgroundColor = Constants.Colors.Clear;
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            InitViewAsync();
        }

        private Task RefreshOnDateChange(DateTime date)
        {
            _lastSelectedDate = date;
            // The window reaches one day past each end of the chosen month; for a date in March,
            // start is the last day of February and end is the first of April.
            var startDate = new DateTime(_lastSelectedDate.Year, _lastSelectedDate.Month, 1).AddDays(-1);
            var endDate = new DateTime(_lastSelectedDate.Year, _lastSelectedDate.Month,
                DateTime.DaysInMonth(_lastSelectedDate.Year, _lastSelectedDate.Month)).AddDays(1);

            return GetFromApi(async () =>
            {
                var list = await WaterTestService.GetWaterTestHistoryAsync(_poolId, startDate, endDate);

                // The results are cleared only after the history call returns, so a failed call
                // leaves the old cards in place.
                _options.Clear();
                list.ForEach(x =>
                {
                    x.WaterTestValues?.ForEach(y =>
                    {
                        // Only the month is compared, which drops the extra days from the
                        // neighbouring months; when a result id repeats, the first timestamp seen
                        // is kept.
                        if (y.Timestamp.Month == _lastSelectedDate.Month && !_options.ContainsKey(y.ResultsId))
                        {
                            _options.Add(y.ResultsId, y.Timestamp);
                        }
                    });
                });
                InitViewAsync();
            }, true);
        }

        protected void InitViewAsync()
        {
            var items = new List<BaseCellViewModel>
            {
                new DateDropdownCellViewModel(_lastSelectedDate, DateChangedCommand)
            };

            // Each lambda captures its own entry, so a card fetches the PDF for its own result id.
            items.AddRange(_options.Select(x => new IconCardCellViewModel(
                    $"{x.Value.ToString("MMMM")} {x.Value.Day}, {x.Value.Year}",
                    "ic_pdf",
                    "ic_chevronright",
                    () =>
                    {
                        return GetFromApi(async () =>
                        {
                            var file = await WaterTestService.GetTreatmentPlanPdfAsync(_poolId, x.Key);
                            await PlatformService.OpenFileInBrowserAsync(file);
                        }, true);
                    }))
                .ToList());

            ListItems = new ObservableCollection<BaseCellViewModel>(items);
        }

        public override void Prepare(TreatmentPlanListParameter parameter)
        {
            ViewTitle = Strings.TreatmentPlans;
            // Both list building and date refresh use this dictionary directly, so it must be
            // non-null before the view appears.
            _options = parameter.TreatmentPlans;
            _poolId = parameter.PoolId;
            _lastSelectedDate = parameter.SelectedDate;
        }
    }
}
