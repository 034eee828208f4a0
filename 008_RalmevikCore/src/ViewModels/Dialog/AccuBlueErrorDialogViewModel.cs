/*
 * Shows an error dialog whose resolve action reruns the leak-find test on the AccuBlue service and
 * closes the dialog only when that test reports success. A separate close action always closes the
 * dialog. The title, description and button texts are bindable and are set from outside. An opener
 * that awaits the dialog gets its CloseCompletionSource. IsCalibrationErrorLaunched reads that
 * source to tell whether a wait is still pending, and ViewDestroy completes it when the view
 * finishes so the wait ends.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Ralmevik.Core.Tools.Helpers;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Dialog
{
    public class AccuBlueErrorDialogViewModel : BaseDialogViewModel, ICalibrationErrorHandler
    {
        private readonly IAnalyticsService _analyticsService;
        private readonly IAccuBlueService _bleService;
        private IMvxAsyncCommand _resolveCommand;
        private IMvxAsyncCommand _onClosedCommand;
        private string _errorDescription;
        private string _errorTitle;
        private string _resolveButtonText;
        private string _cancelButtonText;

        public AccuBlueErrorDialogViewModel(IMvxNavigationService navigationService, IAnalyticsService analyticsService, IAccuBlueService bleService) : base(navigationService)
        {
            _analyticsService = analyticsService;
            _bleService = bleService;
        }

        /// <summary>
        /// Stays null unless the dialog was opened for a result. With no source,
        /// IsCalibrationErrorLaunched returns false, because null == false evaluates to false.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        /// <summary>
        /// True while a caller still waits on this dialog.
        /// </summary>
        public bool IsCalibrationErrorLaunched() => CloseCompletionSource?.Task.IsCompleted == false;

        public IMvxAsyncCommand ResolveCommand => _resolveCommand
            ?? (_resolveCommand = new MvxAsyncCommand(async () =>
            {
                // Any status other than Success leaves the dialog open, so the user can try again
                // or close it.
                var leakStatusCode = await _bleService.TryLeakFindTestAsync();
                if (leakStatusCode.Status == AccuBlueStatusCode.Success)
                    await CloseAsync(this);
            }));

        public IMvxAsyncCommand OnClosedCommand => _onClosedCommand
            ?? (_onClosedCommand = new MvxAsyncCommand(async () =>
            {
                await CloseAsync(this);
            }));

        public string ErrorDescription
        {
            get => _errorDescription;
            set => SetProperty(ref _errorDescription, value);
        }

        public string ErrorTitle
        {
            get => _errorTitle;
            set => SetProperty(ref _errorTitle, value);
        }

        public string ResolveButtonText
        {
            get => _resolveButtonText;
            set => SetProperty(ref _resolveButtonText, value);
        }

        public string CancelButtonText
        {
            get => _cancelButtonText;
            set => SetProperty(ref _cancelButtonText, value);
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            _analyticsService.LogScreen<AccuBlueErrorDialogViewModel>();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // Completing with null lets an opener that is awaiting the task resume instead of
            // staying suspended after the view is gone. TrySetResult does nothing if the task has
            // already finished.
            if (viewFinishing && CloseCompletionSource is not null && !CloseCompletionSource.Task.IsCompleted)
                CloseCompletionSource?.TrySetResult(null);
        }
    }
}
