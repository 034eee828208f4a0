/*
 * Progress screen for a running device water test. While visible it is registered as the device
 * service's status handler. On appearing it resets the shared water test state and loads the
 * default pool profile. Progress callbacks update a percentage and rotate tips, and results go
 * through the base processing before this screen leaves the back stack. Disconnections and
 * failures show an alert and navigate away. The bool given to Prepare switches to a mode where the
 * test starts on connection and exits close the modal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.Analytics;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.WaterTesting.AccuBlue
{
    using System.Threading.Tasks;

    public class WaterlinkTestProgressViewModel : PreAccuBlueWaterTestViewModel,
        IMvxViewModel<bool>, IAccuBlueStatusHandler
    {
        private bool _testStartedFromSiri;
        private double _waterTestProgress;
        private string _waterTestProgressText;
        private string _tip;
        /// <summary>
        /// Tip texts keyed 1 to 10; ShowRandomTip draws keys from this range.
        /// </summary>
        private Dictionary<int, string> _tips = new Dictionary<int, string>()
        {
            { 1, Strings.TestTip1},
            { 2, Strings.TestTip2},
            { 3, Strings.TestTip3},
            { 4, Strings.TestTip4},
            { 5, Strings.TestTip5},
            { 6, Strings.TestTip6},
            { 7, Strings.TestTip7},
            { 8, Strings.TestTip8},
            { 9, Strings.TestTip9},
            { 10, Strings.TestTip10},
        };
        /// <summary>
        /// Keys already shown, so each tip appears at most once per screen instance.
        /// </summary>
        private List<int> _shownTips = new List<int>();
        /// <summary>
        /// Percentage at which the next tip is due. It starts at 0, so the first progress update
        /// shows a tip.
        /// </summary>
        private double _lastTipProgressAmount;
        private bool _waterTestSucceeded;
        private IMvxAsyncCommand _backCommand;

        public string RunningTestText => Strings.RunningWaterTest;

        public string PleaseStayNearText => Strings.PleaseStayNearYourDevice;

        public double WaterTestProgress
        {
            get => _waterTestProgress;
            set => SetProperty(ref _waterTestProgress, value);
        }

        public string WaterTestProgressText
        {
            get => _waterTestProgressText;
            set => SetProperty(ref _waterTestProgressText, value);
        }

        public string Tip
        {
            get => _tip;
            set => SetProperty(ref _tip, value);
        }

        public IMvxAsyncCommand BackCommand => _backCommand ?? (_backCommand = new MvxAsyncCommand(OnBackClicked));

        public WaterlinkTestProgressViewModel(IAggregatedServices aggregatedServices,
            IModelState<WaterTestState> waterTestState) : base(aggregatedServices, waterTestState)
        {
            ViewTitle = Strings.Water_Test;
        }

        /// <summary>
        /// Chooses the context passed on to the summary, based on the flag set in Prepare.
        /// </summary>
        private NavigationContext GetNavigationContextParameter()
        {
            if (!_testStartedFromSiri)
            {
                return NavigationContext.SpinLiteWaterTest;
            }

            return NavigationContext.SiriAccuble;
        }

        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            Logger.Debug(this.GetType().Name, "Registering handlers");
            AccuBlueService.RegisterHandler(this);
            // A fresh state object for each appearance, so readings from an earlier test do not
            // carry into this one; the default profile is then attached to it.
            _waterTestState.State = new WaterTestState();
            await GetFromApi(async () =>
            {
                _waterTestState.State.PoolProfile = await HomeService.GetDefaultPoolProfileAsync();
            });
            // If an unprocessed result is queued, one is dequeued and discarded and the service is
            // purged.
            if (AccuBlueService.UnprocessedResults.TryDequeue(out var _))
            {
                AccuBlueService.Purge();
            }

            // With the Prepare flag set, the device is prepared here and the test later starts
            // from OnStatusChanged on Connected. Otherwise, when no test is pending and none has
            // succeeded, the screen takes the failure path and leaves.
            if (_testStartedFromSiri)
            {
                await AccuBlueService.PrepareForWaterTestAsync();
            }
            else if (!AccuBlueService.IsPendingWaterTest && !_waterTestSucceeded)
            {
                await HandleErrorAndNavigateAsync();
            }
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
            Logger.Debug(this.GetType().Name, "Unregistering handlers");
            AccuBlueService.UnregisterHandler(this);
        }

        private async Task OnBackClicked()
        {
            // Clears the device connection before the modal closes.
            AccuBlueService.ClearConnection();
            await NavigationService.ChangePresentation(new CloseModalPresentationHint());
        }

        /// <summary>
        /// Loads the default profile and names it "Default-" plus its Id when the name is empty, so
        /// Id 42 gives "Default-42". It stores the profile in the state, then starts the test with
        /// the profile's sanitization type and Disk203. A start failure is logged and handled like
        /// any other test failure.
        /// </summary>
        private async Task AutomaticallyStartWaterTest()
        {
            var defaultProfile = (PoolProfile)null;
            await GetFromApi(async () =>
            {
                defaultProfile = await HomeService.GetDefaultPoolProfileAsync();
                if (string.IsNullOrEmpty(defaultProfile.PoolName))
                {
                    defaultProfile.PoolName = "Default-" + defaultProfile.Id;
                }
                _waterTestState.State.PoolProfile = defaultProfile;
            });
            
            try
            {
                await AccuBlueService.StartWaterTestAsync(
                    defaultProfile.SanitizationType().Value,
                    AccuBlueDiskType.Disk203);
            }
            catch (Exception ex)
            {
                Logger.Debug(GetType().Name, $"Failed to automatically start water test - {ex.Message}");
                await HandleErrorAndNavigateAsync();
            }
        }

        /// <summary>
        /// Disconnected always leads to the error path. Connected starts the test only when the
        /// Prepare flag is set, and other statuses are ignored.
        /// </summary>
        public async void OnStatusChanged(AccuBlueServiceStatus status)
        {
            if (status == AccuBlueServiceStatus.Disconnected)
            {
                await HandleErrorAndNavigateAsync();
            }

            if (status == AccuBlueServiceStatus.Connected)
            {
                if (_testStartedFromSiri)
                {
                    await AutomaticallyStartWaterTest();
                }
            }
        }

        /// <summary>
        /// The error kind is only logged; every kind ends in the same alert and navigation.
        /// </summary>
        public async void OnTestFailure(AccuBlueError error)
        {
            switch (error)
            {
                case AccuBlueError.DataParsingFailed:
                    Logger.Debug(nameof(SpinLiteWaterTestViewModel), "DataParsingFailed");
                    break;
                case AccuBlueError.TestTimeout:
                    Logger.Debug(nameof(SpinLiteWaterTestViewModel), "TestTimeout");
                    break;
                default:
                    Logger.Debug(nameof(SpinLiteWaterTestViewModel), "Unknown error");
                    break;
            }

            await HandleErrorAndNavigateAsync();
        }

        /// <summary>
        /// After the alert, the Prepare-flag mode closes the modal; otherwise the stack pops back
        /// to SpinLiteWaterTestViewModel.
        /// </summary>
        private async Task HandleErrorAndNavigateAsync()
        {
            await UserDialogs.AlertAsync(Strings.TestingFailedEnsureDeviceConnectedTryAgain);
            if (_testStartedFromSiri)
            {
                await NavigationService.ChangePresentation(new CloseModalPresentationHint());
            }
            else
            {
                await NavigationService.ChangePresentation(new PopToViewModelPresentationHint(
                    typeof(SpinLiteWaterTestViewModel)));
            }
        }

        public bool OnResultsReceived(AccuBlueResult result)
        {
            // Processing is started without being awaited, and the result is reported as handled
            // at once.
            ProcessResultAsync(result, GetNavigationContextParameter());

            return true;
        }

        /// <summary>
        /// Progress arrives as a fraction: 0.374 becomes 37.4 and shows as "38%" after rounding up.
        /// A tip is shown whenever progress reaches the threshold, which then rises by 10. Updates
        /// of 0.05 then 0.35 show two tips and leave the threshold at 20, not 40.
        /// </summary>
        public void OnProgressUpdate(double progress)
        {
            WaterTestProgress = progress * 100;
            WaterTestProgressText = $"{Math.Ceiling(WaterTestProgress)}%";
            if (WaterTestProgress >= _lastTipProgressAmount)
            {
                ShowRandomTip();
                _lastTipProgressAmount += 10;
            }
        }

        /// <summary>
        /// Returns without change once all ten tips have been shown. Otherwise it redraws until it
        /// finds an unused key, and the label numbers tips in the order shown, not by key.
        /// </summary>
        void ShowRandomTip()
        {
            if (_shownTips.Count >= _tips.Count)
            {
                return;
            }

            var r = new Random(DateTime.Now.Second);
            var tipKey = r.Next(1, 11);
            while (_shownTips.Contains(tipKey))
            {
                tipKey = r.Next(1, 11);
            }

            _shownTips.Add(tipKey);
            Tip = $"{Strings.Tip} {_shownTips.Count}: {_tips[tipKey]}";
        }

        /// <summary>
        /// Records success so a later ViewAppearing does not treat the finished test as failed.
        /// Outside the Prepare-flag mode, this screen is then removed from the back stack behind
        /// the summary.
        /// </summary>
        public override async Task<bool> ProcessResultAsync(AccuBlueResult result, NavigationContext context)
        {
            bool success = await base.ProcessResultAsync(result, context);
            _waterTestSucceeded = success;
            if (success && !_testStartedFromSiri)
            {
                // Should Remove WaterTest Progress View From Back Stack
                await NavigationService.ChangePresentation(new RemoveViewModelFromBackStackHint(this));
            }

            return success;
        }

        /// <summary>
        /// Runs before ViewAppearing, whose branching depends on this flag.
        /// </summary>
        public void Prepare(bool parameter)
        {
            _testStartedFromSiri = parameter;
        }
    }
}
