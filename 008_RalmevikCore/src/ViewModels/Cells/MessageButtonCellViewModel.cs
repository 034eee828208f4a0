/*
 * A primary-styled button cell that adds a message and a flag for whether the button shows. The
 * title and command go to the base button cell.
 */
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class MessageButtonCellViewModel : ButtonCellViewModel
    {
        private string _valuePropMessage;
        private bool _buttonVisible;
        
        public string ValuePropMessage
        {
            get => _valuePropMessage;
            set => SetProperty(ref _valuePropMessage, value);
        }
        
        public bool ButtonVisible
        {
            get => _buttonVisible;
            set => SetProperty(ref _buttonVisible, value);
        }

        public MessageButtonCellViewModel(
            string buttonTitle, string valuePropMessage, bool buttonVisible, IMvxAsyncCommand command) : base(buttonTitle, command, ButtonStyle.Primary)
        {
            ValuePropMessage = valuePropMessage;
            // The visibility flag is stored as passed, and the command stays set even when the
            // button is hidden.
            ButtonVisible = buttonVisible;
        }
    }
}
