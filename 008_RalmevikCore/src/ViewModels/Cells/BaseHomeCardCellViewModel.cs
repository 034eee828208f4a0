/*
 * Base for card cells that adds a bindable CardTitle to BaseCellViewModel's background color and
 * index.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public abstract class BaseHomeCardCellViewModel : BaseCellViewModel
    {
        private string _cardTitle;
        public string CardTitle
        {
            get => _cardTitle;
            set => SetProperty(ref _cardTitle, value);
        }

        public BaseHomeCardCellViewModel()
        {
        }
    }
}
