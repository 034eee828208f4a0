/*
 * Cell that shows an error text, with its background set to the MediumPink colour constant on
 * construction.
 */
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ErrorCellViewModel : BaseCellViewModel
    {
        private string _error;

        public string Error
        {
            get => _error;
            set => SetProperty(ref _error, value);
        }

        public ErrorCellViewModel(string error)
        {
            Error = error;
            BackgroundColor = Colors.MediumPink;
        }
    }
}
