/*
 * Read-only display cell that pairs a title with a value text, both set in the constructor as
 * bindable properties.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class FormInfoCellViewModel : BaseCellViewModel
    {
        private string _valueText, _title;

        public string ValueText
        {
            get => _valueText;
            set => SetProperty(ref _valueText, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public FormInfoCellViewModel(string title, string value)
        {
            Title = title;
            ValueText = value;
        }
    }
}
