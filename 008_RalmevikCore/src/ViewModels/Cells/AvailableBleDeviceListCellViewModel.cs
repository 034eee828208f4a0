/*
 * Turns a collection of discovered Bluetooth peripherals into selection rows, one per peripheral
 * in the same order, and keeps the select callback and a connected flag for the cell. The list's
 * corner radius is taken from the last row once the list is built.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class AvailableBleDeviceListCellViewModel : BaseCellViewModel
    {
        ObservableCollection<BaseCellViewModel> _listItems;
        private int _roundCorner;
        private bool _isDeviceConnected;
        private IMvxAsyncCommand<BaseCellViewModel> _itemSelectedCommand;
        private readonly Func<BlePeripheralSelectionCellViewModel, Task> _selectBleDevice;


        public ObservableCollection<BaseCellViewModel> ListItems
        {
            get => _listItems;
            set => RaiseAndSetIfChanged(ref _listItems, value);
        }

        public int RoundCorner
        {
            get => _roundCorner;
            set => RaiseAndSetIfChanged(ref _roundCorner, value);
        }

        public bool IsDeviceConnected
        {
            get => _isDeviceConnected;
            set => RaiseAndSetIfChanged(ref _isDeviceConnected, value);
        }
        public IMvxAsyncCommand<BaseCellViewModel> ItemSelectedCommand
        {
            get => _itemSelectedCommand;
        }

        public AvailableBleDeviceListCellViewModel(
           ObservableCollection<DiscoveredBlePeripherals> discoveredBlePeripherals,
           Func<BlePeripheralSelectionCellViewModel, Task> selectBleDevice,
            bool isDeviceConnected = false)
        {
            _selectBleDevice = selectBleDevice;
            // A null collection gives an empty list rather than an exception.
            ListItems = new ObservableCollection<BaseCellViewModel>(
                discoveredBlePeripherals?.Select(x => new BlePeripheralSelectionCellViewModel(x))
                ?? Enumerable.Empty<BlePeripheralSelectionCellViewModel>()
            );
            SetHasRoundCorner();
            IsDeviceConnected = isDeviceConnected;
        }

        public void SetHasRoundCorner()
        {
            // An empty list gives 15. Otherwise the last row's CornerRadius is converted, and a
            // fractional value rounds to the nearest integer with ties to even, so 8.5 becomes 8.
            // The last item must be a BlePeripheralSelectionCellViewModel. The list is read at
            // call time, so call this again after replacing ListItems.
            RoundCorner = _listItems.Count > 0 ? Convert.ToInt32((_listItems.Last() as BlePeripheralSelectionCellViewModel).CornerRadius) : 15;
        }
    }
}
