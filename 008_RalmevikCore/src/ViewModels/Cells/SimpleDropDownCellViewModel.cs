/*
 * A drop-down row whose options and current value can be replaced after creation through
 * ReloadData. ReloadData then refreshes the picker and re-raises the can-execute state of
 * ReloadDateCommand.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class SimpleDropDownCellViewModel : DropDownCellViewModel
    {
        private readonly Action _updatePickerAction;

        public SimpleDropDownCellViewModel(string title, IEnumerable<string> options, string value = null, Action updatePickerAction = null) : base(title, options, value)
        {
            // A missing action becomes a no-op, so ReloadData can call it without a null check.
            _updatePickerAction = updatePickerAction ?? (() => { });
        }

        /// <summary>
        /// Rechecked after each reload, so a bound reload action sees the new options.
        /// </summary>
        public IMvxCommand ReloadDateCommand { get; } = new MvxCommand(() => { });

        public void ReloadData(System.Collections.Generic.IEnumerable<string> options, string value)
        {
            // Replaces the collection rather than editing it, then sets the value, then notifies
            // the picker and the command, in that order.
            Options = new MvxObservableCollection<string>(options);
            Value = value;
            _updatePickerAction();
            ReloadDateCommand.RaiseCanExecuteChanged();
        }
    }
}
