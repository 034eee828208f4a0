/*
 * Lets the user set a delivery interval as a count and a unit, months or weeks. Construction picks
 * the starting count and unit from selectedFrequency. Two commands then open picker screens
 * through the navigation service, one for the count and one for the unit. _frequencies holds the
 * list that matches the current unit, so the count picker offers that unit's values.
 * InitialFrequency and InitialTimePeriod keep the starting choice.
 */
using System.Collections.Generic;
using System.Linq;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class SubscriptionDeliverFrequencyCellViewModel : BaseSubscriptionDeliverCellViewModel
    {
        List<string> _timePeriods;
        List<FrequencyInterval> _frequencies;
        readonly List<FrequencyInterval> _months;
        readonly List<FrequencyInterval> _weeks;
        readonly SorPeriodicityEnum _period;
        readonly int _selectedFrequency;

        readonly IMvxNavigationService _navigationService;

        int _initialFrequency;

        string _initialTimePeriod;

        int _frequency;

        string _timePeriod;

        bool _isIntervalEditable;

        IMvxAsyncCommand _frequencySelectionCommand;

        IMvxAsyncCommand _timePeriodSelectionCommand;

        public int InitialFrequency
        {
            get => _initialFrequency;
            private set => SetProperty(ref _initialFrequency, value);
        }

        public string InitialTimePeriod
        {
            get => _initialTimePeriod;
            private set => SetProperty(ref _initialTimePeriod, value);
        }

        public string Detail { get; }

        public int Frequency
        {
            get => _frequency;
            set => SetProperty(ref _frequency, value);
        }

        public string TimePeriod
        {
            get => _timePeriod;
            set => SetProperty(ref _timePeriod, value);
        }

        public bool IsIntervalEditable
        {
            get => _isIntervalEditable;
            set => SetProperty(ref _isIntervalEditable, value);
        }

        /// <summary>
        /// A row offering the intervals in months and in weeks; the one whose value is
        /// selectedFrequency starts chosen, else every 3 months.
        /// </summary>
        public SubscriptionDeliverFrequencyCellViewModel(string title, bool isSelected, System.Action<BaseSubscriptionDeliverCellViewModel> toggleCallback,
            List<FrequencyInterval> months, List<FrequencyInterval> weeks, SorPeriodicityEnum period, int selectedFrequency,
            IMvxNavigationService navigationService)
            : base(title, isSelected, toggleCallback)
        {
            // Null lists become empty, so the LINQ lookups and pickers below never see null.
            _months = months ?? new List<FrequencyInterval>();
            _weeks = weeks ?? new List<FrequencyInterval>();
            _period = period;
            _selectedFrequency = selectedFrequency;
            _navigationService = navigationService;
            // These two strings are compared literally in the unit command and in Point, so
            // renaming one means changing every comparison.
            _timePeriods = new List<string> { "month(s)", "week(s)" };
            // Must run before the next line, which copies the unit it chooses. It writes fields
            // directly, so no change events fire during construction.
            DefaultSubscriptionIntervals();
            _initialTimePeriod = _timePeriod;

            _frequencySelectionCommand = new MvxAsyncCommand(async () =>
            {
                // current is null when the count is not in the list, for example the default 3
                // when no month entry has the value 3. A null result from the picker leaves
                // Frequency unchanged.
                var current = _frequencies.FirstOrDefault(f => f.Value == _frequency);
                var chosen = await _navigationService.Navigate<ViewModels.Shop.FrequencyViewModel, System.Tuple<List<FrequencyInterval>, FrequencyInterval>, FrequencyInterval>(
                    System.Tuple.Create(_frequencies, current));
                if (chosen != null)
                    Frequency = chosen.Value;
            });

            _timePeriodSelectionCommand = new MvxAsyncCommand(async () =>
            {
                var chosen = await _navigationService.Navigate<ViewModels.Shop.TimePeriodViewModel, System.Tuple<List<string>, string>, string>(
                    System.Tuple.Create(_timePeriods, _timePeriod));
                // Picking the unit already shown does nothing. Switching units swaps the count
                // list but keeps Frequency, so a count of 3 chosen under months remains 3 under
                // weeks until the user picks again.
                if (chosen != null && chosen != _timePeriod)
                {
                    TimePeriod = chosen;
                    // Any value other than "week(s)" falls back to the months list.
                    _frequencies = chosen == "week(s)" ? _weeks : _months;
                }
            });
        }

        public IMvxAsyncCommand FrequencySelectionCommand => _frequencySelectionCommand;

        public IMvxAsyncCommand TimePeriodSelectionCommand => _timePeriodSelectionCommand;

        public List<FrequencyInterval> AvailableFrequencies { get; set; }

        public IMvxAsyncCommand ContinueCommand { get; set; }

        /// <summary>
        /// The chosen count of weeks or months.
        /// </summary>
        public int PerPeriod => Frequency;

        /// <summary>
        /// Days in the chosen time period: 7 for weeks, 30 for months.
        /// </summary>
        public int Point => _timePeriod == "week(s)" ? 7 : 30;

        /// <summary>
        /// Starts at 3 months, then looks for selectedFrequency among the months and then among the
        /// weeks, and a match in weeks overrides one in months. Example: selectedFrequency 2 with
        /// months 1, 2, 3 and weeks 2, 4 ends at 2 weeks. A value of 5 matches neither list, which
        /// leaves 3 months and InitialFrequency 0.
        /// </summary>
        void DefaultSubscriptionIntervals()
        {
            _frequencies = _months;
            _timePeriod = "month(s)";
            _frequency = 3;

            // SingleOrDefault gives 0 when nothing matches, which the check below treats as no
            // match. It throws InvalidOperationException if two entries share the value.
            int frequency = _months.Where(freq => _selectedFrequency == freq.Value).Select(freq => (int)freq.Value).SingleOrDefault();
            if (frequency > 0)
            {
                _frequency = frequency;
                _initialFrequency = frequency;
            }

            frequency = _weeks.Where(freq => _selectedFrequency == freq.Value).Select(freq => (int)freq.Value).SingleOrDefault();
            if (frequency > 0)
            {
                _frequency = frequency;
                _initialFrequency = frequency;
                _timePeriod = "week(s)";
                _frequencies = _weeks;
            }
        }

    }
}
