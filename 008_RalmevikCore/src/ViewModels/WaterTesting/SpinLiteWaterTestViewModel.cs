/*
 * Drives the screen that starts a WaterLink water test. Initialize loads the customer's pool
 * profiles and default pool, then builds three cells: a pool dropdown, a disk type dropdown and a
 * connection status cell. It writes the chosen pool into the shared water test state. While the
 * view is visible it is registered as the AccuBlue status handler, so status, failure and result
 * callbacks re-check whether the run button can execute. The run command checks the pool's
 * sanitization and that no test is pending, stores the disk type, starts the test and opens the
 * progress screen.
 */
using Humanizer;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;
using Ralmevik.DTO;
using MvvmCross.Commands;
using MvvmCross.WeakSubscription;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class SpinLiteWaterTestViewModel
        : PreAccuBlueWaterTestViewModel, IAccuBlueStatusHandler
    {
        /// <summary>
        /// Held so the weak subscription on the pool dropdown stays live; it is disposed in
        /// ViewDestroy.
        /// </summary>
        private IDisposable _profileChangedSubscription;
        /// <summary>
        /// Kept in the same order as the pool dropdown's options, because the dropdown's
        /// SelectedIndex is used directly as an index into this list.
        /// </summary>
        private List<PoolProfile> _profiles;
        /// <summary>
        /// Kept in the same order as the disk type dropdown's names, which come from this list, so
        /// SelectedIndex maps back to the enum value.
        /// </summary>
        private List<AccuBlueDiskType> _diskTypes;

        private string _anchorButtonTitle;
        public string AnchorButtonTitle
        {
            get { return _anchorButtonTitle; }
            set
            {
                SetProperty(ref _anchorButtonTitle, value);
            }
        }

        private ButtonStyle _anchorButtonStyle;
        public ButtonStyle AnchorButtonStyle
        {
            get { return _anchorButtonStyle; }
            set
            {
                SetProperty(ref _anchorButtonStyle, value);
            }
        }

        /// <summary>Whether a pool profile is chosen for the test (the iOS run button then shows a tick).</summary>
        public bool ArchiveSelectedProductShow => _waterTestState.State?.PoolProfile != null;

        private DropDownCellViewModel _poolProfileDropDown;
        private DropDownCellViewModel _diskTypeDropDown;
        private WaterLinkConnectionStatusCellViewModel _waterLinkStatusCell;

        public SpinLiteWaterTestViewModel(IAggregatedServices aggregatesServices,
            IModelState<WaterTestState> waterTestState)
            : base(aggregatesServices, waterTestState)
        {
            ViewTitle = Strings.Water_Test;
            AnchorButtonTitle = Strings.RunWaterTest;
            // Replaces any earlier state, so each instance of this screen starts with an empty
            // WaterTestState.
            _waterTestState.State = new WaterTestState();
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // The cell fields are assigned only inside this callback, so until it finishes they
            // are null; later code reaches them through null-conditional access.
            await GetFromApi(async () =>
            {
                var defaultPool = await HomeService.GetDefaultPoolProfileAsync();
                var diskTypes = Enum.GetValues(typeof(AccuBlueDiskType))
                    .OfType<AccuBlueDiskType>()
                    .ToList();

                // Deferred query: it is enumerated once for the dropdown options and again for its
                // first name, which becomes the default disk type.
                var diskTypeNames = diskTypes.Select(d => d.Humanize());

                var home = await HomeService.GetHomePageDataAsync(false);
                // A null profile list becomes an empty list, so the Select below and later
                // indexing into _profiles still work.
                home.PoolProfile = home.PoolProfile?.SanitizeAndLogPoolProfileErrors(Logger, SessionProvider.Session.Customer.Email, SessionProvider.Session.Customer.CRelateCustomerID) ?? new List<PoolProfile>();
                var pools = home.PoolProfile;

                _poolProfileDropDown = DropDownCellViewModel.RequiredDropdown(
                    Strings.Pool,
                    pools.Select(x => x.PoolName),
                    defaultPool.PoolName
                );

                // OnPoolProfileChanged runs each time the pool dropdown's SelectedIndex changes.
                _profileChangedSubscription = _poolProfileDropDown
                    .WeakSubscribe(() => _poolProfileDropDown.SelectedIndex, OnPoolProfileChanged);

                _diskTypeDropDown = DropDownCellViewModel.RequiredDropdown(
                    Strings.DiskType,
                    diskTypeNames,
                    diskTypeNames.FirstOrDefault() // Default value
                );

                // Starts with the current connection status; tapping the cell runs
                // ConfigureDigitalWaterTestAsync.
                _waterLinkStatusCell = new WaterLinkConnectionStatusCellViewModel(
                    AccuBlueService.Status == AccuBlueServiceStatus.Connected,
                    ConfigureDigitalWaterTestAsync
                );

                // The default pool is written to state up front, so ArchiveSelectedProductShow and
                // the run button see a pool before the user touches the dropdown.
                _waterTestState.State.PoolProfile = defaultPool;
                _profiles = pools;
                _diskTypes = diskTypes;
                await ReloadViewAsync();
            });
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // If a result is waiting in the queue, one result is dequeued and discarded and the
            // service is purged before this screen registers for callbacks.
            if (AccuBlueService.UnprocessedResults.TryDequeue(out var waterTestResults))
                AccuBlueService.Purge();

            Logger.Debug(GetType().Name, "Registering handlers");
            AccuBlueService.RegisterHandler(this);
            // The status may have changed while the view was hidden, so the button's enabled state
            // is re-evaluated.
            AnchorButtonCommand?.RaiseCanExecuteChanged();
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
            Logger.Debug(GetType().Name, "Unregistering handlers");
            AccuBlueService.UnregisterHandler(this);
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            _profileChangedSubscription?.Dispose();
            _profileChangedSubscription = null;
            AccuBlueService.ClearConnection();
        }

        private Task ReloadViewAsync()
        {
            // The list is rebuilt from the three cells, then OnStatusChanged brings the status
            // cell and the run button in line with the current connection.
            ListItems = new System.Collections.ObjectModel.ObservableCollection<BaseCellViewModel>(new List<BaseCellViewModel>
            {
                    _poolProfileDropDown,
                    _diskTypeDropDown,
                    _waterLinkStatusCell
            });

            OnStatusChanged(AccuBlueService.Status);
            return Task.CompletedTask;
        }

        /// <summary>
        /// When already connected, this only refreshes the status. Otherwise it asks for Bluetooth
        /// permission: a refusal closes the screen, and a grant rebuilds the list.
        /// </summary>
        private async Task ConfigureDigitalWaterTestAsync()
        {
            if (AccuBlueService.Status == AccuBlueServiceStatus.Connected)
            {
                OnStatusChanged(AccuBlueService.Status);
                return;
            }

            var permissionGranted = await RequestBluetoothPersmissionsAsync();
            if (!permissionGranted)
            {
                await NavigationService.Close(this);
                return;
            }

            await ReloadViewAsync();
        }

        private void OnPoolProfileChanged(object sender, PropertyChangedEventArgs e)
        {
            TrackEvent("Click", AnalyticsHelper.WaterTestSelectPool);
            // For example, choosing the third pool gives SelectedIndex 2, so _profiles[2] becomes
            // the state's pool.
            var pool = _profiles[_poolProfileDropDown.SelectedIndex];
            _waterTestState.State.PoolProfile = pool;
        }

        protected Task DoCloseAsync()
        {
            return NavigationService.ChangePresentation(new CloseModalPresentationHint());
        }

        private bool GetIsReadyForWaterTest()
        {
            var isWaterLinkConnected = AccuBlueService.Status == AccuBlueServiceStatus.Connected;
            // When the dropdown is still null, the expression yields null, so the check is false
            // and the button stays disabled.
            var hasPoolProfile = _poolProfileDropDown?.Options[_poolProfileDropDown.SelectedIndex] != null;
            var hasDiskType = _diskTypeDropDown?.Options[_diskTypeDropDown.SelectedIndex] != null;
            // True when no water test is pending.
            var isOperationPending = !AccuBlueService.IsPendingWaterTest;

            // The run button is enabled only when all four checks hold: connected, a pool chosen,
            // a disk type chosen and no pending test.
            return isWaterLinkConnected && hasPoolProfile && hasDiskType && isOperationPending;
        }

        protected async Task DoRunWaterTestAsync()
        {
            var state = _waterTestState.State;
            var pool = _waterTestState.State.PoolProfile;
            var sanitizationType = pool.SanitizationType();
            // A pool whose sanitization has no mapped type gets an alert, and no test is started.
            if (sanitizationType == null)
            {
                await UserDialogs.AlertAsync(Strings.Something_Went_Wrong, Strings.Oops_Client);
                Logger.Debug(nameof(SpinLiteWaterTestViewModel), $"PoolProfile Sanitization: {pool.Sanitization} is not supported.");
                return;
            }

            // Checked again here because the command can run after its CanExecute was last
            // evaluated.
            if (AccuBlueService.IsPendingWaterTest)
            {
                await UserDialogs.AlertAsync(Strings.Something_Went_Wrong, Strings.Oops_Client);
                Logger.Debug(nameof(SpinLiteWaterTestViewModel), $"Attempting to start a water test while it is in Progress.");
                return;
            }

            // The disk type is taken by index from _diskTypes and stored in state before the test
            // starts.
            state.AccuBlueDiskType = _diskTypes[_diskTypeDropDown.SelectedIndex];
            await AccuBlueService.StartWaterTestAsync(sanitizationType.Value, _waterTestState.State.AccuBlueDiskType);
            await NavigationService.Navigate<WaterlinkTestProgressViewModel, bool>(false);
        }

        /// <summary>
        /// Called while registered as handler; keeps the status cell's connected flag and the run
        /// button in step with the service.
        /// </summary>
        public void OnStatusChanged(AccuBlueServiceStatus status)
        {
            _waterLinkStatusCell?.SetIsConnected(status == AccuBlueServiceStatus.Connected);
            AnchorButtonCommand?.RaiseCanExecuteChanged();
        }

        public void OnTestFailure(AccuBlueError error)
        {
            AnchorButtonCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Only re-evaluates the button; the result itself is not used here, and true is returned
        /// for every result.
        /// </summary>
        public bool OnResultsReceived(AccuBlueResult result)
        {
            AnchorButtonCommand?.RaiseCanExecuteChanged();
            return true;
        }

        /// <summary>
        /// Progress updates are ignored on this screen.
        /// </summary>
        public void OnProgressUpdate(double progress)
        {
        }

        private MvxAsyncCommand _anchorButtonCommand;
        /// <summary>
        /// Created on first access, with GetIsReadyForWaterTest as its CanExecute check, which the
        /// status callbacks re-run through RaiseCanExecuteChanged.
        /// </summary>
        public MvxAsyncCommand AnchorButtonCommand => _anchorButtonCommand ?? (_anchorButtonCommand = new MvxAsyncCommand(DoRunWaterTestAsync, GetIsReadyForWaterTest));

        private IMvxAsyncCommand _closeCommand;
        /// <summary>
        /// Closes the screen through a modal close presentation hint.
        /// </summary>
        public IMvxAsyncCommand CloseCommand => _closeCommand ?? (_closeCommand = new MvxAsyncCommand(DoCloseAsync));
    }
}
