/*
 * Row with a description text and an on/off switch. The three constructors set the text and
 * initial state; two of them also store a toggle callback, one synchronous and one asynchronous.
 */
using Ralmevik.Core.ViewModels;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ToggleSwitchCellViewModel : BaseCellViewModel
    {
        private readonly Action<ToggleSwitchCellViewModel> _onToggled;
        private readonly Func<ToggleSwitchCellViewModel, Task> _onToggledAsync;

        public ToggleSwitchCellViewModel(string description, bool enabled)
        {
            Description = description;
            Enabled = enabled;
        }

        /// <summary>
        /// When a call passes only description and enabled, C# picks the two-parameter constructor,
        /// because it needs no omitted optional arguments. Passing a bare null literal as the third
        /// argument matches both callback overloads equally.
        /// </summary>
        public ToggleSwitchCellViewModel(string description, bool enabled, Action<ToggleSwitchCellViewModel> onToggled = null)
        {
            Description = description;
            Enabled = enabled;
            _onToggled = onToggled;
        }

        public ToggleSwitchCellViewModel(string description, bool enabled, Func<ToggleSwitchCellViewModel, Task> onToggledAsync = null)
        {
            Description = description;
            Enabled = enabled;
            _onToggledAsync = onToggledAsync;
        }

        private string _description;
        private bool _enabled;

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public bool Enabled
        {
            // SetProperty raises change notification only when the new value differs from the
            // stored one.
            set => SetProperty(ref _enabled, value);
            get => _enabled;
        }

        private MvxAsyncCommand _toggleCommand;
        public IMvxCommand ToggleCommand
        {
            get;
        }
    }
}
