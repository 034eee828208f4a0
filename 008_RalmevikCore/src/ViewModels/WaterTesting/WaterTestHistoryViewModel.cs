/*
 * Base class for history pages that show a single test type. The date-changed command fetches the
 * month around the chosen date for _defaultProfile, hands the tests to the subclass's
 * PopulateView, and then logs a date-picker event tagged with _waterTestType. Subclasses must set
 * _defaultProfile before the command runs.
 */
using Ralmevik.Core.Services;
using Ralmevik.Core.Stores;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public abstract class WaterTestHistoryViewModel : BaseListViewModel
    {
        #region Commands
        protected PoolProfile _defaultProfile;
        protected WaterTestType _waterTestType;
        IMvxAsyncCommand<DateTime> _dateChangedCommand;
        public IMvxAsyncCommand<DateTime> DateChangedCommand =>
            _dateChangedCommand ??= new MvxAsyncCommand<DateTime>(DoOnDateChanged);
        #endregion
        public WaterTestHistoryViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            TableBackgroundColor = Colors.Clear;
        }

        private Task DoOnDateChanged(DateTime date)
        => GetFromApi(async () =>
        {
            // These bounds match the list page: from the last day of the previous month to the
            // first day of the next.
            var previous = new DateTime(date.Year, date.Month, 1).AddDays(-1);
            var next = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month)).AddDays(1);
            var waterTests = await WaterTestService.GetWaterTestHistoryAsync(_defaultProfile.Id, previous, next);
            PopulateView(date, waterTests);

            // The event is sent only after PopulateView returns, so a failed fetch or render logs
            // nothing.
            AnalyticsHelper.Send(AnalyticsHelper.Create(AnalyticsService, AnalyticsHelper.ChemicalHistoryDatePickerEvent)
                .SetParameter("date", date)
                .SetParameter("type", _waterTestType));
        });
        protected abstract void PopulateView(DateTime date, IEnumerable<WaterTest> waterTests);
    }
}
