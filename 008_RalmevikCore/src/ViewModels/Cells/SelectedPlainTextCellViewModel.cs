/*
 * Plain text row with a fixed two-state colouring: selected rows get an Azure background and white
 * text, and others get white and black, replacing the base GreyishBrown text.
 */
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class SelectedPlainTextCellViewModel : PlainTextCellViewModel
    {
        public SelectedPlainTextCellViewModel(string title, bool selected = false) : base(title)
        {
            if (selected)
            {
                BackgroundColor = Colors.Azure;
                TextColor = Colors.White;
            }
            else
            {
                BackgroundColor = Colors.White;
                TextColor = Colors.Black;
            }
        }
    }
}
