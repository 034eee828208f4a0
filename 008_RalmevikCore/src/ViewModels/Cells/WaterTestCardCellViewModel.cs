/*
 * Backs the monthly water test history card. It takes a history graph view model, a pool profile,
 * a date and an optional navigation callback, and formats the pool label and a whole-month date
 * range. Tapping is enabled only when a callback is given and the graph has at least one day
 * value. HandleSelection and NavigateCommand both read IsTapEnabled, so a tap runs the callback
 * only while it is true.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.DTO;
using Ralmevik.Core.Tools;
using System.Linq;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class WaterTestCardCellViewModel : BaseCellViewModel, IHandleSelection
    {
        private WaterTestHistoryGraphViewModel _waterTestGraphVM;

        public WaterTestHistoryGraphViewModel WaterTestGraphVM
        {
            get => _waterTestGraphVM;
            set => SetProperty(ref _waterTestGraphVM, value);
        }

        private string _cardTitle;

        public string CardTitle
        {
            get => _cardTitle;
            set => SetProperty(ref _cardTitle, value);
        }

        private string _poolNameTitle;
        public string PoolNameTitle
        {
            get => _poolNameTitle;
            set => SetProperty(ref _poolNameTitle, value);
        }

        private string _monthRange;
        public string MonthRange
        {
            get => _monthRange;
            set => SetProperty(ref _monthRange, value);
        }

        private bool _isTapEnabled;
        public bool IsTapEnabled
        {
            get => _isTapEnabled;
            set => SetProperty(ref _isTapEnabled, value);
        }

        /// <summary>
        /// Reads IsTapEnabled on each access; changing IsTapEnabled raises a change notice for that
        /// property only, not for this one.
        /// </summary>
        public bool HandleSelection => IsTapEnabled;

        /// <summary>Whether every reading the card's graph plots lies in the ideal range (true when there is none).</summary>
        public bool AreAllTestResultsIdeal => WaterTestGraphVM?.DayValueList?.All(v => v.IsIdeal) ?? true;
        /// <summary>
        /// Null when no callback was passed; IsTapEnabled then starts false.
        /// </summary>
        public Func<Task> OnCellSelected { get; }

        /// <summary>The card's own tap: runs OnCellSelected when tapping is enabled.</summary>
        public MvvmCross.Commands.IMvxAsyncCommand NavigateCommand => new MvvmCross.Commands.MvxAsyncCommand(() => HandleSelection ? OnCellSelected() : Task.CompletedTask);

        public WaterTestCardCellViewModel(WaterTestHistoryGraphViewModel graphViewModel, PoolProfile poolProfile, DateTime date, Func<Task> navigateAsync = null)
        {
            CardTitle = Strings.Water_Test_History;
            // poolProfile must not be null; its PoolName follows the pool label and a colon.
            PoolNameTitle = Strings.Pool + ": " + poolProfile.PoolName;
            string month = date.ToString("MMM");
            // The month name follows the current culture; in a leap year February gives "Feb 1 -
            // Feb 29", and April gives "Apr 1 - Apr 30".
            MonthRange = $"{month} 1 - {month} {DateTime.DaysInMonth(date.Year, date.Month)}";
            WaterTestGraphVM = graphViewModel;
            OnCellSelected = navigateAsync;
            // A null DayValueList counts as empty, so a card with no readings is not tappable even
            // when a callback is supplied.
            IsTapEnabled = navigateAsync != null && (graphViewModel.DayValueList?.Any() ?? false);
        }
    }
}
