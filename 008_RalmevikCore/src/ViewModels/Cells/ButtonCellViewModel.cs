/*
 * Wraps a titled button and the command it runs, with a ButtonStyle that defaults to Primary.
 */
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ButtonCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// Can be replaced after construction; CanExecute reads whichever command is current each
        /// time it is read.
        /// </summary>
        public IMvxAsyncCommand ActionCommand { get; set; }

        /// <summary>Whether the command can run now (the button cell enables its button by it).</summary>
        public bool CanExecute => ActionCommand?.CanExecute() ?? false;

        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private ButtonStyle _buttonStyle;
        public ButtonStyle ButtonStyle
        {
            get => _buttonStyle;
            set => SetProperty(ref _buttonStyle, value);
        }
        
        /// <summary>
        /// Title and style are set through their properties, so each raises change notification
        /// even at construction.
        /// </summary>
        public ButtonCellViewModel(string title, IMvxAsyncCommand command, ButtonStyle buttonStyle = ButtonStyle.Primary)
        {
            Title = title;
            ActionCommand = command;
            ButtonStyle = buttonStyle;
        }
    }
}
