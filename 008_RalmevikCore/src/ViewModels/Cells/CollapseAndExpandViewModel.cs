/*
 * Backs a collapsible cell whose tap command forwards to a command supplied by the owner, passing
 * this cell as the argument; IsExpanded and ChevronImage hold the state shown in the view.
 */
using System.Drawing;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CollapseAndExpandViewModel : BaseCellViewModel
    {
        private IMvxAsyncCommand _setViewState;

        private readonly IMvxAsyncCommand<BaseCellViewModel> _setViewStateTask;
        /// <summary>
        /// Built on first read and cached; it awaits the injected command's ExecuteAsync with this
        /// cell.
        /// </summary>
        public IMvxAsyncCommand SetViewStateCommand => _setViewState = _setViewState ?? new MvxAsyncCommand(async () => await _setViewStateTask.ExecuteAsync(this));

        private bool _expanded;
        public bool IsExpanded
        {
            get => _expanded;
            set
            {
                _expanded = value;
                MutatePropertyChanged(() => IsExpanded);
            }
        }

        private string _chevronImage;
        public string ChevronImage
        {
            get => _chevronImage;
            set
            {
                _chevronImage = value;
                MutatePropertyChanged(() => ChevronImage);
            }
        }

        public CollapseAndExpandViewModel(bool expanded, IMvxAsyncCommand<BaseCellViewModel> setViewStateTask, Color backgroundColor)
        {
            // Sets the field rather than the property, so the starting state raises no
            // notification; ChevronImage stays null until it is set.
            _expanded = expanded;
            _setViewStateTask = setViewStateTask;
            BackgroundColor = backgroundColor;
        }
    }
}
