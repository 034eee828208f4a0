/*
 * Carries a single title string for a header row, set at construction and still bindable for later
 * changes.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class OrderSummaryTitleCellViewModel : BaseCellViewModel
    {
        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public OrderSummaryTitleCellViewModel(string title)
        {
            Title = title;
        }
    }
}
