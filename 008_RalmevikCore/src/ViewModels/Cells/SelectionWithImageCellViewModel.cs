/*
 * Three selection rows built on SelectionCellViewModel. One adds an image name. One carries a
 * discovered BLE peripheral that supplies its title and starting selection. One adds a BleFramwork
 * value on top of the image row.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class SelectionWithImageCellViewModel : SelectionCellViewModel
    {
        private string _itemImageName;

        public SelectionWithImageCellViewModel(string title = null, bool multiSelect = false, bool selected = false) : base(title, multiSelect, selected) { }

        public string ItemImage
        {
            get => _itemImageName;
            set => SetProperty(ref _itemImageName, value);
        }
    }

    public class BlePeripheralSelectionCellViewModel : SelectionCellViewModel
    {
        private Core.Models.DiscoveredBlePeripherals _discoveredBlePeripherals;

        /// <summary>
        /// A null peripheral gives a null title and an unselected row, and multiple selection is
        /// off for this row. The field is written directly, so construction raises no change event
        /// for it.
        /// </summary>
        public BlePeripheralSelectionCellViewModel(Core.Models.DiscoveredBlePeripherals peripheral) : base(peripheral?.Name, false, peripheral?.selected ?? false)
        {
            _discoveredBlePeripherals = peripheral;
        }

        /// <summary>Corner radius of the row's card.</summary>
        public double CornerRadius { get; set; } = 15;

        public Core.Models.DiscoveredBlePeripherals DiscoveredBlePeripherals
        {
            get => _discoveredBlePeripherals;
            set => SetProperty(ref _discoveredBlePeripherals, value);
        }
    }
    public class BleDeviceTypeSelectionCellViewModel : SelectionWithImageCellViewModel
    {
        private Core.Models.BleFramwork _bleFramwork;

        /// <summary>
        /// Unlike the image row, this type gives its arguments no defaults.
        /// </summary>
        public BleDeviceTypeSelectionCellViewModel(string title, bool multiSelect, bool selected) : base(title, multiSelect, selected) { }

        public Core.Models.BleFramwork  BleFramwork
        {
            get => _bleFramwork;
            set => SetProperty(ref _bleFramwork, value);
        }
    }
}
