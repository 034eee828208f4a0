/*
 * Backs the summary cell for one pool profile: name, size, background image, water test due text,
 * results text and visibility flags. The profile is fixed at construction. The water test command
 * hands that profile to the callback supplied alongside it.
 */
using Ralmevik.Core.Tools;
using System;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using Ralmevik.DTO;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ManagePoolProfileSummaryCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// Readonly, so the command always passes the profile given to the constructor; for the
        /// parameterless constructor that profile is null.
        /// </summary>
        public readonly PoolProfile PoolProfile;

        private IMvxAsyncCommand _waterTestCommand;

        string _sizeInGallons, _poolName, _backgroundImageName;
        string _waterTestDueText;
        bool _waterTestDueTextVisibility;
        Func<PoolProfile, Task> _onTestWaterClick;

        bool _reminderIconVisibility;
        public IMvxAsyncCommand WaterTestCommand => _waterTestCommand;

        public bool ReminderIconVisibility
        {
            get => _reminderIconVisibility;
            set
            {
                _reminderIconVisibility = value;
                RaisePropertyChanged(() => ReminderIconVisibility);
            }
        }

        public string SizeInGallons
        {
            get => _sizeInGallons;
            set
            {
                // The unit is appended on every set. Setting "15000" stores "15000 " followed by
                // Strings.Gallons, and writing the getter's value back would append the unit a
                // second time.
                _sizeInGallons = $"{value} {Strings.Gallons}";
                RaisePropertyChanged(() => SizeInGallons);
            }
        }

        public string PoolName
        {
            get => _poolName;
            set
            {
                _poolName = value;
                RaisePropertyChanged(() => PoolName);
            }
        }

        public string BackgroundImageName
        {
            get => _backgroundImageName;
            set
            {
                _backgroundImageName = value;
                RaisePropertyChanged(() => BackgroundImageName);
            }
        }

        public string WaterTestDueText
        {
            get => _waterTestDueText;
            set
            {
                _waterTestDueText = value;

                RaisePropertyChanged(() => WaterTestDueText);
            }
        }


        public bool WaterTestDueTextVisibility
        {
            get => _waterTestDueTextVisibility;
            set
            {
                _waterTestDueTextVisibility = value;
                RaisePropertyChanged(() => WaterTestDueTextVisibility);
            }
        }

        string _resultsText, _resultsExpirationText;
        bool _resultsButtonVisible;

        public string ResultsText
        {
            get => _resultsText;
            // SetProperty raises a notification only when the new value differs from the stored
            // one, unlike the setters above, which always raise.
            set => SetProperty(ref _resultsText, value);
        }

        public string ResultsExpirationText
        {
            get => _resultsExpirationText;
            set => SetProperty(ref _resultsExpirationText, value);
        }

        public bool ResultsButtonVisible
        {
            get => _resultsButtonVisible;
            set => SetProperty(ref _resultsButtonVisible, value);
        }

        /// <summary>A summary whose pool is not known yet; its water-test button does nothing.</summary>
        public ManagePoolProfileSummaryCellViewModel() : this(null, _ => Task.CompletedTask) { }

        public ManagePoolProfileSummaryCellViewModel(PoolProfile profile, Func<PoolProfile, Task> onTestWaterClick)
        {

            PoolProfile = profile;

            _onTestWaterClick = onTestWaterClick;
            // Awaits the callback with PoolProfile, so the command stays busy until the caller's
            // task completes. onTestWaterClick must be non-null.
            _waterTestCommand = new MvxAsyncCommand(async () =>
            {
                await _onTestWaterClick(PoolProfile);
            });

        }
    }
}
