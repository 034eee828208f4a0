/*
 * Backs a header cell that shows one message on an optional background colour.
 */
using System.Drawing;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class RalmevikHeaderViewModel : BaseCellViewModel
    {
        string _message;
        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                RaisePropertyChanged(() => Message);
            }
        }
        public RalmevikHeaderViewModel(string message, Color bgColor = default(Color)) : base(bgColor)
        {
            // A null message is replaced by a fixed default text, while an empty string is kept as
            // it is.
            _message = message ?? "Bayside's your return policy";
        }
    }
}
