/*
 * Builds the pool-data history list for the month around a selected date. On every appearance,
 * reload and date change, InitViewAsync fetches the default pool profile and that month's water
 * tests, then replaces ListItems. With no default profile, the list holds only an empty-state cell
 * whose button starts a water test. Otherwise it holds a date dropdown, one card per valid numeric
 * test, and one combined card for the non-numeric tests; each card opens a detail page. The fields
 * _defaultProfile, _waterTests and _lastSelectedDate are shared across calls, so the
 * treatment-plan and detail navigations use whatever the most recent load left there.
 */
using Ralmevik.Core.Services;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class WaterTestHistoryListViewModel : BaseListViewModel
    {
        #region Commands
        private IMvxAsyncCommand<DateTime> _dateChangedCommand;
        public IMvxAsyncCommand<DateTime> DateChangedCommand =>
            _dateChangedCommand ??= new MvxAsyncCommand<DateTime>(RefreshOnDateChange);

        IMvxAsyncCommand _doWaterTest;
        public IMvxAsyncCommand DoWaterTest =>
            _doWaterTest ??= new MvxAsyncCommand(StartWaterTest);
        #endregion
        public WaterTestHistoryListViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            ViewTitle = Strings.Pool_Data;
            TableBackgroundColor = Colors.Clear;
        }

        /// <summary>
        /// ViewAppearing overrides a void method, so the caller cannot await the load, and each
        /// appearance rebuilds the whole list.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();

            await InitViewAsync();
        }

        protected override Task ReloadDataAsync()
        {
            return InitViewAsync();
        }
        /// <summary>
        /// This starts at today and changes only through the date picker command; it is never reset
        /// on appearance, so returning to the page keeps the last chosen month.
        /// </summary>
        DateTime _lastSelectedDate = DateTime.Today;
        private async Task RefreshOnDateChange(DateTime date)
        {
            _lastSelectedDate = date;
            await InitViewAsync();
        }

        public override bool HandleNavigation => true;

        List<WaterTest> _waterTests;
        PoolProfile _defaultProfile;
        protected Task InitViewAsync() =>
            GetFromApi(async () =>
            {
                List<BaseCellViewModel> items = new();

                _defaultProfile = await HomeService.GetDefaultPoolProfileAsync();

                // Without a default profile there is no pool id to query history with, so the list
                // becomes just the empty-state cell and the method returns before any history
                // request.
                if (_defaultProfile == null)
                {
                    ListItems = new()
                    {
                        new WaterTestHistoryEmptyStateViewModel(Strings._You_Haven_t_Tested_Your_Water_Yet_,Strings.You_don_t_have_any_water_test_data_yet__You_can_see_the_results_of_all_your_water_tests_here_, Strings.Test_Water, "img_poolwhisperer", DoWaterTest)
                    };
                    return;
                }
                items.Add(new WaterTestHistoryDateDropdownCellViewModel(_lastSelectedDate, DateChangedCommand, new MvxAsyncCommand(NavigateTreatmentPlans)));
                // previous is the last day of the preceding month and next is the first day of the
                // following month; a date in March gives the last day of February and 1 April.
                DateTime previous = new DateTime(_lastSelectedDate.Year, _lastSelectedDate.Month, 1).AddDays(-1);
                DateTime next = new DateTime(_lastSelectedDate.Year, _lastSelectedDate.Month, DateTime.DaysInMonth(_lastSelectedDate.Year, _lastSelectedDate.Month)).AddDays(1);
                _waterTests = await WaterTestService.GetWaterTestHistoryAsync(_defaultProfile.Id, previous, next);

                // Only tests that pass IsWaterTestValid for this profile and have a numeric type
                // get their own card, in the order the service returned them.
                foreach (var waterTest in _waterTests.Where(w => w.IsWaterTestValid(_defaultProfile) && w.WaterTestType.IsNumericTest()))
                {
                    WaterTestHistoryGraphViewModel graphViewModel = waterTest.ToWaterTestGraphViewModel(_defaultProfile, _lastSelectedDate);
                    items.Add(new WaterTestCardCellViewModel(graphViewModel, _defaultProfile, _lastSelectedDate, () => DoNavigateToHistoryDetailAsync(waterTest, _defaultProfile, _lastSelectedDate)));
                }
                // The combined card below is added even when this filter yields nothing.
                var nonNumericWaterTests = _waterTests.Where(x => x.WaterTestType.IsNumericTest() == false);
                var nonNumericGraphViewModel = nonNumericWaterTests.ToWaterTestGraphViewModel(_lastSelectedDate);
                // The ReportedProblems WaterTest only supplies the type for analytics; passing the
                // non-null sequence is what makes DoNavigateToHistoryDetailAsync open the
                // visible-problems page.
                items.Add(new WaterTestCardCellViewModel(nonNumericGraphViewModel, _defaultProfile, _lastSelectedDate, () => DoNavigateToHistoryDetailAsync(new WaterTest { WaterTestType = WaterTestType.ReportedProblems }, _defaultProfile, _lastSelectedDate, nonNumericWaterTests)));
                ListItems = new(items);
            });


        /// <summary>
        /// This is reachable only from the dropdown cell, which is built after a default profile
        /// was found. It filters by month and year because the fetched range also covers the day
        /// before and after the month.
        /// </summary>
        Task NavigateTreatmentPlans()
        {
            Dictionary<string, DateTime> plans = new();
            // Collects one entry per results id from readings in the selected month; the first
            // timestamp seen for an id wins and later duplicates are skipped.
            _waterTests.ForEach(x => x.WaterTestValues?.ForEach(y =>
                {
                    if (y.Timestamp.Month == _lastSelectedDate.Month && y.Timestamp.Year == _lastSelectedDate.Year && !plans.ContainsKey(y.ResultsId))
                    {
                        plans.Add(y.ResultsId, y.Timestamp);
                    }
                }));
            return NavigationService.Navigate<TreatmentPlanListViewModel, TreatmentPlanListParameter>(new TreatmentPlanListParameter { TreatmentPlans = plans, PoolId = _defaultProfile.Id, SelectedDate = _lastSelectedDate });
        }
        /// <summary>
        /// The analytics event is sent before navigating; a null nonNumericTests selects the
        /// chemical-history page.
        /// </summary>
        private Task DoNavigateToHistoryDetailAsync(WaterTest waterTest, PoolProfile poolProfile, DateTime lastSelected, IEnumerable<WaterTest> nonNumericTests = null)
        {
            AnalyticsHelper.Send(AnalyticsHelper.Create(AnalyticsService, AnalyticsHelper.ChemicalHistoryViewDetailsClick)
                .SetParameter("type", waterTest.WaterTestType)
                .SetParameter("date", lastSelected));

            return nonNumericTests == null ?
                NavigationService.Navigate<WaterTestChemicalHistoryViewModel, WaterTestChemicalHistoryParameter>(new WaterTestChemicalHistoryParameter(waterTest, poolProfile, lastSelected)) :
                NavigationService.Navigate<WaterTestVisibleProblemsHistoryViewModel, WaterTestVisibleProblemsParameter>(new WaterTestVisibleProblemsParameter(nonNumericTests, poolProfile, lastSelected));
        }

        private Task StartWaterTest() => NavigationService.Navigate<WaterTestInputViewModel>();
    }
}
