using System.Collections;
using System.Collections.Generic;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Dropdown row whose options and selection can be swapped after it is created.
    /// </summary>
    public class SimpleDropDownCellViewModel : DropDownCellViewModel
    {
        public void ReloadData(System.Collections.Generic.IEnumerable<string> options, string value)
        {
            // Options are set before the selection so the new value is matched against the new
            // list.
            ListOptions = options;
            SelectedItem = value;
            // The picker is redrawn before commands are rechecked, so they see the new data.
            _updatePickerAction();
            ReloadDateCommand.RaiseCanExecuteChanged();
        }
    }
}
