using Ralmevik.Core.Models;

namespace Ralmevik.Core.ViewModels.Cells
{
    // The device-type rows, the checked type and the rows' command handlers the device-type
    // screen calls.
    public partial class BleDeviceTypeListCellViewModel
    {
        /// <summary>One row per device type the app can pair, the given one checked.</summary>
        public BleDeviceTypeListCellViewModel(BleFramwork? selected) : this()
        {
            _listItems = new ObservableCollection<BaseCellViewModel>(
                Enum.GetValues<BleFramwork>().Select(type => new BleDeviceTypeSelectionCellViewModel(type.ToString(), false, type == selected) { BleFramwork = type, ItemImage = $"ic_{type.ToString().ToLowerInvariant()}" }));
            _selectedType = _listItems.Cast<BleDeviceTypeSelectionCellViewModel>().FirstOrDefault(c => c.Selected);
        }

        /// <summary>The rows the list shows.</summary>
        public ObservableCollection<BaseCellViewModel> Items => _listItems;

        /// <summary>The checked device type, if any.</summary>
        public BleFramwork? SelectedFramework => _selectedType?.BleFramwork;

        /// <summary>Checks the row of the given type and unchecks the others.</summary>
        public void ChangeCheckedItem(BleFramwork type)
        {
            foreach (var item in _listItems.Cast<BleDeviceTypeSelectionCellViewModel>())
                item.SetSelected(item.BleFramwork == type);
            _selectedType = _listItems.Cast<BleDeviceTypeSelectionCellViewModel>().FirstOrDefault(c => c.Selected);
            RaisePropertyChanged(nameof(Items));
        }

        /// <summary>Where the list's row commands report to.</summary>
        public CellActions Actions { get; } = new CellActions();
    }

    /// <summary>
    /// Handlers a cell's commands run, by command name; a command with no handler does nothing
    /// and can always run.
    /// </summary>
    public class CellActions
    {
        readonly Dictionary<string, Func<object, Task>> _handlers = new();

        public void Register(string commandName, Func<object, Task> handler) => _handlers[commandName] = handler;

        public Task Execute(object argument, string commandName) =>
            _handlers.TryGetValue(commandName, out var handler) ? handler(argument) : Task.CompletedTask;

        public bool CanExecute(object argument, string commandName) => true;
    }
}
