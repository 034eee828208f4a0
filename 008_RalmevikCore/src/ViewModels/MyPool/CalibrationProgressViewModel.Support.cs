global using LocalizedTextSource = Ralmevik.Core.ViewModels.Shop.LocalizedTextSource;

namespace Ralmevik.Core.ViewModels.MyPool
{
    // The calibration screen's constructor, messenger, closing and result callback.
    public partial class CalibrationProgressViewModel
    {
        public CalibrationProgressViewModel(IAggregatedServices services) : base(services) { }

        IMessageHub MessengerHub => Messenger;

        void Close() => NavigationService.Close(this);

        CalibrationCoreMethods CoreMethods => new CalibrationCoreMethods(NavigationService);

        /// <summary>Test results are not this screen's: they stay queued for the test screens.</summary>
        public bool OnResultsReceived(AccuBlueResult result) => false;

        class CalibrationCoreMethods
        {
            readonly IMvxNavigationService _navigationService;

            public CalibrationCoreMethods(IMvxNavigationService navigationService) => _navigationService = navigationService;

            /// <summary>Closes the given screen.</summary>
            public void RequestClose(IMvxViewModel viewModel) => _navigationService.Close(viewModel);
        }
    }
}
