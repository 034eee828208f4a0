/*
 * Entry cell that adds an action command and an image source for its action button, passing value,
 * error text, required flag and optional regex or validator straight to the value-based base
 * constructor.
 */
using FluentValidation;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class EntryNavigationCellViewModel : EntryCellViewModel
    {
        private string _actionButtonImageSource;
        public string ActionButtonImageSource
        {
            get => _actionButtonImageSource;
            set => SetProperty(ref _actionButtonImageSource, value);
        }

        public IMvxAsyncCommand ActionCommand { get; set; }

        /// <summary>
        /// value is the initial text, not a placeholder.
        /// </summary>
        public EntryNavigationCellViewModel(string title, string value, 

            string errorMessage, IMvxAsyncCommand actionCommand, bool isRequired = false, string regex = null, AbstractValidator<EntryCellViewModel> validator = null) : base(title, value, errorMessage, isRequired, regex, validator)
        {
            ActionCommand = actionCommand;
        }
    }
}
