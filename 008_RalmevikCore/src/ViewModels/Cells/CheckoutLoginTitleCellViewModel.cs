/*
 * Carries one title string for a checkout heading cell. The constructor sets it, and later changes
 * notify bound views.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class CheckoutLoginTitleCellViewModel : BaseCellViewModel
    {
        string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public CheckoutLoginTitleCellViewModel(string title)
        {
            Title = title;
        }
    }
}
