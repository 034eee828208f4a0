/*
 * Holds the title and subtitle of an order confirmation header cell. Both are set in the
 * constructor through notifying setters, so later assignments also reach a bound view.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class OrderConfirmationHeaderCellViewModel : BaseCellViewModel
    {
        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private string _subtitle;
        public string Subtitle
        {
            get => _subtitle;
            set => SetProperty(ref _subtitle, value);
        }

        public OrderConfirmationHeaderCellViewModel(string title, string subtitle)
        {
            Title = title;
            Subtitle = subtitle;
        }
    }
}
