/*
 * Holds a single title string for a converter row, set by the constructor and writable through
 * Title.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class TitleConverterCellViewModel : BaseCellViewModel
    {
        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public TitleConverterCellViewModel(string title)
        {
            Title = title;
        }
    }
}
