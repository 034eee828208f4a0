/*
 * Holds one bindable description string, set by the constructor through the change-raising setter;
 * nothing here parses or checks its content.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class BaseHtmlCellViewModel : BaseCellViewModel
    {
        private string _descriptionText;
        public string DescriptionText
        {
            get => _descriptionText;
            set => RaiseAndSetIfChanged(ref _descriptionText, value);
        }

        public BaseHtmlCellViewModel(string descriptionText)
        {
            DescriptionText = descriptionText;
        }
    }
}
