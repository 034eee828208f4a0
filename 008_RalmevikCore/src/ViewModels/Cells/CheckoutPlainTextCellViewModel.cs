/*
 * Carries a single line of text for a checkout cell. The constructor sets it, and later changes
 * notify bound views.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class CheckoutPlainTextCellViewModel : BaseCellViewModel
    {
        string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public CheckoutPlainTextCellViewModel(string title)
        {
            Title = title;
        }
    }
}
