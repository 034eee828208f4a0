using Ralmevik.Core.Models;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Read-only text row whose text is looked up under a key.
    /// </summary>
    public class LocalizedTextCellViewModel : PlainTextCellViewModel
    {
        public LocalizedTextCellViewModel(string localizedTextKey, bool hideSeparator = false) : base(Localization.Load().Get(localizedTextKey))
        {
            HideSeparator = hideSeparator;
        }

        public bool HideSeparator { get; }
    }

    /// <summary>
    /// Section header whose text is looked up under a key.
    /// </summary>
    public class HeaderCellViewModel : TextHeaderCellViewModel
    {
        public HeaderCellViewModel(string localizedHederTextKey) : base(Localization.Load().Get(localizedHederTextKey)) { }
    }

    /// <summary>
    /// Password field of a Bluetooth meter.
    /// </summary>
    public class PasswordCellViewModel : BaseCellViewModel
    {
        private string _text;

        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value);
        }
    }

    /// <summary>
    /// The meter a peripheral row stands for, and the name the user gives it.
    /// </summary>
    public static class BlePeripheralSelectionCellViewModelExtensions
    {
        extension(BlePeripheralSelectionCellViewModel cell)
        {
            public DiscoveredBlePeripherals Model => cell.DiscoveredBlePeripherals;

            public string Name
            {
                get => cell.DiscoveredBlePeripherals?.Name;
                set => cell.DiscoveredBlePeripherals.Name = value;
            }
        }
    }
}
