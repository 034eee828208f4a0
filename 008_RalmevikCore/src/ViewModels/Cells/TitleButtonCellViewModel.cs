/*
 * Row with a title and a button. Its ButtonCommand, created once on first read, awaits the click
 * callback.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class TitleButtonCellViewModel : BaseCellViewModel
    {
        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }
        
        private string _buttonTitle;
        public string ButtonTitle
        {
            get => _buttonTitle;
            set => SetProperty(ref _buttonTitle, value);
        }
        
        /// <summary>
        /// Protected so subclasses can replace it. The command reads this field on each tap, so a
        /// replacement also takes effect for a command that already exists.
        /// </summary>
        protected Func<Task> _onButtonClicked;
        
        private IMvxAsyncCommand _buttonCommand;
        public IMvxAsyncCommand ButtonCommand => _buttonCommand ?? (_buttonCommand = new MvxAsyncCommand(OnButtonClicked));

        public TitleButtonCellViewModel(string title, string buttonTitle, Func<Task> onButtonClicked)
        {
            Title = title;
            ButtonTitle = buttonTitle;
            _onButtonClicked = onButtonClicked;
        }

        async Task OnButtonClicked()
        {
            // A null callback throws here, at tap time, not in the constructor.
            await _onButtonClicked();
        }
    }
}
