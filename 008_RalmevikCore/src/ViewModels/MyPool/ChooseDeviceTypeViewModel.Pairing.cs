using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.ViewModels.MyPool
{
    // The device-type screen's selection and the pairing of the kit it picks.
    public partial class ChooseDeviceTypeViewModel
    {
        IMvxAsyncCommand _selectDeviceTypeCommand;

        public ChooseDeviceTypeViewModel(IAggregatedServices services) : base(services) { }

        /// <summary>Pairs a kit of the type checked in the list.</summary>
        public IMvxAsyncCommand SelectDeviceTypeCommand => _selectDeviceTypeCommand ??= new MvxAsyncCommand(async () =>
        {
            DeviceTypeSelected = _deviceTypes?.SelectedFramework;
            if (_deviceTypeSelected != null)
                await Connect();
        });

        public override bool HandleSelection => true;

        /// <summary>A tapped row becomes the checked device type.</summary>
        public override async Task ItemSelectedAsync(BaseCellViewModel item)
        {
            await _deviceTypes.ItemSelectedCommand.ExecuteAsync(item);
            DeviceTypeSelected = _deviceTypes.SelectedFramework;
        }

        /// <summary>Connects the kit over Bluetooth and gets it ready to test.</summary>
        Task<bool> ConfigureBleDeviceAutomation() => AccuBlueService.PrepareForWaterTestAsync();

        void Close() => NavigationService.Close(this);

        /// <summary>Tells the user why pairing failed; always false (nothing was paired).</summary>
        bool ShowErrorMessagePrompt(AccountProfileError error)
        {
            var message = error == AccountProfileError.ConnectionFailed
                ? "We could not connect to your kit. Make sure it is on and near your phone, then try again."
                : "We could not pair your kit. Check that you chose the right device type and try again.";
            UserDialogs.AlertAsync(message, "Unable to Connect", "OK");
            return false;
        }
    }
}
