/*
 * Builds the row list for a device-details section from the DeviceConnections of its Device. The
 * constructor only stores the device; PopuplateDataSource must be called afterwards to fill
 * ListItems. It creates a fresh collection on each call and swaps it in whole, so repeated calls
 * replace the rows rather than append to them. Title and the various text properties are settable
 * display values that this population step leaves untouched.
 */
using MvvmCross.Navigation;
using System.Collections.ObjectModel;
using System.Drawing;
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class DeviceSpecificationsCellViewModel : BaseCellViewModel
    {
        IAccuBlueService _accuBlueService;
        private Device _device;
        private string _deviceStatusText;
        private string _registrationDateText;
        private string _lastResultsReceivedText;
        private string _hardwareVersionText;
        private string _firmwareVersionText;
        private string _lastErrorMessageText;
        private string _lastConnectedText;
        private string _title = "Device Specification";
        private ObservableCollection<BaseCellViewModel> _listItems;
        private readonly MvvmCross.Navigation.IMvxNavigationService _navigationService;
        private int _listItemsCount;

        public Device Device { get => _device; set => RaiseAndSetIfChanged(ref _device, value); }
        public string DeviceStatusText { get => _deviceStatusText; set => RaiseAndSetIfChanged(ref _deviceStatusText, value); }
        public string RegistrationDateText { get => _registrationDateText; set => RaiseAndSetIfChanged(ref _registrationDateText, value); }
        public string LastResultsReceivedText { get => _lastResultsReceivedText; set => RaiseAndSetIfChanged(ref _lastResultsReceivedText, value); }
        public string HardwareVersionText { get => _hardwareVersionText; set => RaiseAndSetIfChanged(ref _hardwareVersionText, value); }
        public string FirmwareVersionText { get => _firmwareVersionText; set => RaiseAndSetIfChanged(ref _firmwareVersionText, value); }
        public string LastErrorMessageText { get => _lastErrorMessageText; set => RaiseAndSetIfChanged(ref _lastErrorMessageText, value); }
        public string LastConnectedText { get => _lastConnectedText; set => RaiseAndSetIfChanged(ref _lastConnectedText, value); }
        public string Title { get => _title; set => RaiseAndSetIfChanged(ref _title, value); }
        public ObservableCollection<BaseCellViewModel> ListItems { get => _listItems; set => RaiseAndSetIfChanged(ref _listItems, value); }
        public int ListItemsCount { get => _listItemsCount; set => RaiseAndSetIfChanged(ref _listItemsCount, value); }

        public DeviceSpecificationsCellViewModel(Device device)
        {
            Device = device;
        }


        /// <summary>
        /// Needs Device and its DeviceConnections to be non-null. Each connection adds four
        /// read-only rows in a fixed order: received date, serial number, connection type and
        /// connection data. One MaterialDisclaimerCellViewModel closes the list. Three connections
        /// give 3 × 4 + 1 = 13 items, and none gives 1.
        /// </summary>
        public void PopuplateDataSource()
        {
            ObservableCollection<BaseCellViewModel> listItems = new();


            foreach (var deviceConnection in _device.DeviceConnections)
            {
                EntryCellViewModel connectionReceivedDate = new EntryCellViewModel(null, deviceConnection.ReceivedDate, "");
                connectionReceivedDate.RowBackgroundColor = Color.White;
                connectionReceivedDate.IsReadOnly = true;

                EntryCellViewModel connectionSerialNo = new EntryCellViewModel(null, deviceConnection.SerialNumber, "");
                connectionSerialNo.RowBackgroundColor = Color.White;
                connectionSerialNo.IsReadOnly = true;

                EntryCellViewModel connectionType = new EntryCellViewModel(null, deviceConnection.ConnectionType, "");
                // The connection-type row takes RegexConstants.ColorWhiteF7 instead of plain
                // white, which sets it apart from the other three rows of its group.
                connectionType.RowBackgroundColor = RegexConstants.ColorWhiteF7;
                connectionType.IsReadOnly = true;

                EntryCellViewModel connectionData = new EntryCellViewModel(null, deviceConnection.ConnectionData, "");
                connectionData.RowBackgroundColor = Color.White;
                connectionData.IsReadOnly = true;
                // Only the data row of each group is flagged with IsDeviceConnectionMessageText.
                connectionData.IsDeviceConnectionMessageText = true;

                listItems.Add(connectionReceivedDate);
                listItems.Add(connectionSerialNo);
                listItems.Add(connectionType);
                listItems.Add(connectionData);
            }

            MaterialDisclaimerCellViewModel topMargin2 = new MaterialDisclaimerCellViewModel();

            listItems.Add(topMargin2);

            // The list is assigned before its count, so by the time ListItemsCount changes,
            // ListItems already holds the new rows.
            ListItems = listItems;
            ListItemsCount = listItems.Count;
        }
    }
}
