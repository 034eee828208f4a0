/*
 * Holds one text message for a list cell; assigning Message, including in the constructor,
 * notifies bound views.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class MessageCellViewModel : BaseCellViewModel
    {
        private string _message;
        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public MessageCellViewModel(string message)
        {
            Message = message;
        }
    }
}
